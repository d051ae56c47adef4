/// <summary>
/// Lose condition choices for arranging a level: none, moves or time.
/// </summary>
public enum LoseConditionForLevelArrange
{
	None,

	Moves,

	Time,
}
