/// <summary>
/// Music track kinds, with None as the zero default value.
/// </summary>
public enum MusicTrackKind
{
	None,

	MainMenu,
	InGame,
	FinalScreen,
	Map,
	Starring,
}
