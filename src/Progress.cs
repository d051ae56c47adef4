using System;

public class Progress
{
	/// <summary>
	/// Boosters the player owns, by spell.
	/// </summary>
	public DictionaryFixed<SpellKind, int> boosters = new DictionaryFixed<SpellKind, int>();

	public static Progress CreateDefaultSave() { throw new NotImplementedException(); }
}
