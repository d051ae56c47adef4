/// <summary>
/// Kinds of game session; Dev is zero and therefore the default.
/// </summary>
public enum GameKind
{
	Dev,
	Campaign,
	Editor,
	RandomServerLevel,
}
