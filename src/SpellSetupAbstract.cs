/// <summary>
/// Base setup holding AvailableSpells: for each Campaign, an int per SpellKind.
/// </summary>
public abstract class SpellSetupAbstract {
    public DictionaryFixed<Campaign, DictionaryFixed<SpellKind, int>> AvailableSpells;
}
