/// <summary>
/// None is the default 0.
/// </summary>
public enum MapScrollType
{
	None,

	Horizontal,

	Vertical,

	Both,

	/// <summary>
	/// Для каждого горизонтального столбца объекты сыпятся либо вверх либо вниз.
	/// </summary>
	BothVertical,
}
