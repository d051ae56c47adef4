/// <summary>
/// Level editor modes; Palette is the zero and default value.
/// </summary>
enum LevelEditorMode
{
	Palette,
	Options,
	Special,
	Teleport,
	Tutorial,
	Lives,
	Shift,
	Gates,
}
