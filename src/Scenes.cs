/// <summary>
/// Game scenes.
/// </summary>
public enum Scenes
{
	/// <summary>
	/// The first scene where all loading occurs
	/// </summary>
	Loader,

	/// <summary>
	/// Scene with main menu
	/// </summary>
	Menu,

	/// <summary>
	/// Scene with single level
	/// </summary>
	Game,

	WorldMap,

	/// <summary>
	/// Level editor scene
	/// </summary>
	Editor,
}
