using System;

public static class ProgressLogic
{
	public static bool IsLevelCompleted(LevelConfig level) { throw new NotImplementedException(); }
	public static void SetLevelCompleted(Campaign campaign, int index, int score) { throw new NotImplementedException(); }
	public static int GetStars(LevelConfig level) { throw new NotImplementedException(); }
	public static UnlockState GetCampaignUnlockState(Campaign campaign) { throw new NotImplementedException(); }
	public static CampaignProgress GetCampaignProgress(Campaign campaign) { throw new NotImplementedException(); }
	public static bool IsCampaignUnlocked(Campaign campaign) { throw new NotImplementedException(); }
	public static int GetTotalStars() { throw new NotImplementedException(); }
	public static void StartMaxCampaign(bool moveToMainMenu) { throw new NotImplementedException(); }
	public static Campaign GetMaxUnlockedCampaign() { throw new NotImplementedException(); }
}
