/// <summary>
/// Difficulty levels in rising order after None, the zero default.
/// </summary>
public enum DifficultyLevel
{
	None,

	Easy,

	Normal,

	Hard,

	Insane,
}
