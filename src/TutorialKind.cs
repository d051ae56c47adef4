/// <summary>
/// Holds only None, so every value defaults to it.
/// </summary>
public enum TutorialKind
{
	None,
}
