/// <summary>
/// Unlock states; Unlocked is zero and thus the default value.
/// </summary>
public enum UnlockState
{
	Unlocked,
	RequirementsNotMet,
	Locked,
}
