namespace AnimationOrTween
{
	/// <summary>
	/// Reverse is -1, Toggle is 0 and Forward is 1, so the sign gives the direction.
	/// </summary>
	public enum Direction
	{
		/// <summary>
		/// Play the animation in reverse order. If it's playing forward, rewind it. If playing in reverse, continue doing so.
		/// </summary>

		Reverse = -1,

		/// <summary>
		/// Toggle the animation direction on every play. So if it was going forward, then now it will go back, and vice versa.
		/// </summary>

		Toggle = 0,

		/// <summary>
		/// Play the animation forward.
		/// </summary>

		Forward = 1,
	}

	/// <summary>
	/// The sign matches the Direction value after which the target is disabled; 0 means it is never
	/// disabled.
	/// </summary>
	public enum DisableCondition
	{
		/// <summary>
		/// Animation (or other component) will be disabled when the tween's target value has been reached.
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// Do not disable the animation (or other components) at all after the tween is finished.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// Animation (or other component) will be disabled when the tween's target value has been reached.
		/// </summary>

		DisableAfterForward = 1,
	}

	/// <summary>
	/// How a disabled target is handled before play.
	/// </summary>
	public enum EnableCondition
	{
		/// <summary>
		/// Animation (or other component) will be left as is.
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// Animation (or other component) will be enabled if it was disabled.
		/// </summary>

		EnableThenPlay = 1,

		/// <summary>
		/// Animation (or other component) will stay disabled and play will not happen
		/// </summary>

		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// Input events that can start a tween.
	/// </summary>
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse
	}
}
