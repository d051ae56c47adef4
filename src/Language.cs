/// <summary>
/// None is 0; the other numbers are fixed.
/// </summary>
public enum Language
{
	None = 0,

	// All means some not used language.This is value "-1" in language
	All = 1,
	English = 2,
	Russian = 3,
	Chinese = 4,
	Latvian = 5,
	Spanish = 6,
	Japanese = 7,
	Korean = 8,
	Dutch = 9,
	French = 10,
	German = 11,
}
