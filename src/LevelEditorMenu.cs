/// <summary>
/// Level editor menu commands, with Help as the zero default.
/// </summary>
enum LevelEditorMenu
{
	Help,
	Quit,
	Create,
	Load,
	Edit,
	Play,
	Publish,
}
