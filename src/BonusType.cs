public enum BonusType
{
	/// <summary>
	/// Bonus of current day, only available for collectiong on current day with no limits
	/// </summary>
	PER_DAY,

	/// <summary>
	/// This bonus combines both PER_DAY and ONE_TIME bonus and show both of them
	/// </summary>
	PER_DAY_CHAINED,

	/// <summary>
	/// Bonus of every day with no limit per week or/and month
	/// </summary>
	ONE_TIME,

	/// <summary>
	/// These have no comments; the order gives the numbers.
	/// </summary>
	REFERRAL,
	VIP,
}
