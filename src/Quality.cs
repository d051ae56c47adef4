/// <summary>
/// Graphics quality presets, three mobile tiers then four general tiers.
/// </summary>
public enum Quality
{
	LegacyMobile,
	CommonMobile,
	TopMobile,
	Simple,
	Good,
	Beautiful,
	Fantastic,
}
