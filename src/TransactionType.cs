/// <summary>
/// Transaction reasons passed to PlayerWealth.Consume and AddLocally; ConvertRubies is zero.
/// </summary>
public enum TransactionType
{
	ConvertRubies,
	PurchaseStars,
	PurchaseLives,
	PurchasePremium,
	PurchaseRubies,
	SpendLife,
	ReturnLife,
	LifeIncomeByTimer,
	LifeGift,
	ConvertRubiesWithBonus,
	RollbackRubies,
	BonusIncome,
	Cheats,
}
