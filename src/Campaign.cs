/// <summary>
/// None is 0 and is the default.
/// </summary>
public enum Campaign
{
	None,

	/// <summary>
	/// 1-4 episode game campaign.
	/// </summary>
	FirstCampaign,

	Update,
}
