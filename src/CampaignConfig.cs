using System.Collections.Generic;

/// <summary>
/// A campaign: its levels, the campaigns to finish first and what else unlocks it. Level indexes start at 1.
/// </summary>
public class CampaignConfig
{
	public Campaign Campaign;
	public List<MusicTrackKind> MusicTrack;
	public List<Campaign> Requirements;
	public List<LevelConfig> Levels;
	public int LevelCount;
	public lfloat DynamicDifficultyFailInterval;
	public lfloat DynamicDifficultyBonus;
	public LevelRequirements levelRequirements = new LevelRequirementsNone();
	public Race Race;

	public static CampaignConfig GetCampaign(Campaign campaign)
	{
		CampaignConfig config;
		CampaignSetup.Campaigns.TryGetValue(campaign, out config);
		return config;
	}

	/// <summary>
	/// Null past the last level, unless wrap starts again from level 1.
	/// </summary>
	public LevelConfig GetLevelByIndex(int index, bool wrap)
	{
		if (wrap && Levels.Count > 0)
		{
			index = (index - 1) % Levels.Count + 1;
		}
		return index >= 1 && index <= Levels.Count ? Levels[index - 1] : null;
	}

	public bool IsUnlockedByDefault()
	{
		return Requirements.Count == 0 && levelRequirements is LevelRequirementsNone;
	}
}
