/// <summary>
/// Monster ranks valued 100 to 103 in order; None stays zero.
/// </summary>
public enum MonsterKind
{
	None,

	Apprentice = 100,
	Journeyman = 101,
	Artisan = 102,
	GrandMaster = 103,
}
