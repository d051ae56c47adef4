using System.Collections.Generic;

/// <summary>
/// The player's save: owned boosters, campaign progress, wealth and level stats. Saves keeps it in PlayerPrefs.
/// </summary>
public class Progress
{
	/// <summary>
	/// Boosters the player owns, by spell.
	/// </summary>
	public DictionaryFixed<SpellKind, int> boosters = new DictionaryFixed<SpellKind, int>();
	public DictionaryFixed<Campaign, CampaignProgress> campaigns = new DictionaryFixed<Campaign, CampaignProgress>();
	public LocalWealth wealth = new LocalWealth();
	public List<string> levelStats = new List<string>();

	/// <summary>
	/// Full lives, the first campaign's boosters and level 1 open in every campaign unlocked by default.
	/// </summary>
	public static Progress CreateDefaultSave()
	{
		Progress progress = new Progress();
		progress.boosters = new SpellSetup().AvailableSpells[Campaign.FirstCampaign];
		foreach (CampaignConfig config in CampaignSetup.GetUnlockedByDefaultCampaigns())
			progress.campaigns.Add(config.Campaign, new CampaignProgress { maxUnlockedLevelIndex = 1 });
		progress.wealth.Set(WealthType.LIVES, RubySetup.MaxLives);
		return progress;
	}
}
