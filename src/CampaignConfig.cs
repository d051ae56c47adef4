using System;
using System.Collections.Generic;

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

	public static CampaignConfig GetCampaign(Campaign campaign) { throw new NotImplementedException(); }
	public LevelConfig GetLevelByIndex(int index, bool wrap) { throw new NotImplementedException(); }
	public bool IsUnlockedByDefault() { throw new NotImplementedException(); }
}
