/// <summary>
/// Kinds of wealth.
/// </summary>
public enum WealthType
{
	RUBIES,
	PREMIUM_ACCOUNT,
	LIVES,
	BONUS_RUBIES,
	NO_ADS,
}
