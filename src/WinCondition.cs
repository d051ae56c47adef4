/// <summary>
/// Numbers are explicit and must not change.
/// </summary>
public enum WinCondition
{
	None = 0,

	Scores = 1,
	DestroyTargetItems = 2,
	DestroyAllJelly = 3,
	DestroyAllChocolate = 4,
	CollectTargetItems = 5,
	ShowTargetItems = 6,
    DestroyAllMovingJelly = 7,
}
