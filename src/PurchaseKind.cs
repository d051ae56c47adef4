/// <summary>
/// Purchase identifiers: None first as zero, then general entries, ruby packs with and without a
/// store suffix, and gold bar packs. Values are implicit, so each member's number depends on its
/// position in the list.
/// </summary>
public enum PurchaseKind
{
	None,

	purchase_rubies,
	premium_account,
	no_ads,

	purchase_100_rubies,
	purchase_250_rubies,
	purchase_750_rubies,
	purchase_2000_rubies,

	/// <summary>
	/// Ruby packs follow in groups by store suffix, each group ascending by amount.
	/// </summary>
	purchase_1_rubies,
	purchase_15_rubies,
	purchase_30_rubies,
	purchase_55_rubies,
	purchase_120_rubies,
	purchase_260_rubies,
	purchase_700_rubies,
	purchase_1500_rubies,
	purchase_25_rubies_playstore,
	purchase_55_rubies_playstore,
	purchase_120_rubies_playstore,
	purchase_260_rubies_playstore,
	purchase_700_rubies_playstore,
	purchase_1500_rubies_playstore,
	purchase_4000_rubies_playstore,
	purchase_25_rubies_appstore,
	purchase_55_rubies_appstore,
	purchase_120_rubies_appstore,
	purchase_260_rubies_appstore,
	purchase_700_rubies_appstore,
	purchase_1500_rubies_appstore,
	purchase_4000_rubies_appstore,
	purchase_25_rubies,
	purchase_350_rubies,
	purchase_4000_rubies,
	purchase_25_rubies_samsung,
	purchase_55_rubies_samsung,
	purchase_120_rubies_samsung,
	purchase_260_rubies_samsung,
	purchase_700_rubies_samsung,
	purchase_1500_rubies_samsung,
	purchase_4000_rubies_samsung,
	/// <summary>
	/// Gold bar packs, ascending by amount.
	/// </summary>
	purchase_100_goldbars,
	purchase_225_goldbars,
	purchase_500_goldbars,
	purchase_1050_goldbars,
	purchase_2800_goldbars,
	purchase_6000_goldbars,
	purchase_24000_goldbars,
}
