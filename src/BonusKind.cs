/// <summary>
/// Kinds of bonus; the order gives the numbers.
/// </summary>
public enum BonusKind
{
	/// <summary>
	/// Just good news, no bonus yet
	/// </summary>
	VipBonusGold,

	VipBonusStars,

	VipBonusRubies,

	ChainedBonus,

	RegistrationBonus,
}
