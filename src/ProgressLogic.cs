using System;

/// <summary>
/// The player's campaign progress in The.progress. Level indexes start at 1.
/// </summary>
public static class ProgressLogic
{
	public static bool IsLevelCompleted(LevelConfig level)
	{
		CampaignProgress progress = GetCampaignProgress(level.Campaign);
		return progress != null && progress.levelScores.ContainsKey(level.Index);
	}

	/// <summary>
	/// Keeps the best score and unlocks the next level.
	/// </summary>
	public static void SetLevelCompleted(Campaign campaign, int index, int score)
	{
		CampaignProgress progress = GetOrAddCampaignProgress(campaign);
		int best;
		if (!progress.levelScores.TryGetValue(index, out best) || score > best)
		{
			progress.levelScores[index] = score;
		}
		progress.maxUnlockedLevelIndex = Math.Max(progress.maxUnlockedLevelIndex, index + 1);
		Saves.Save();
	}

	/// <summary>
	/// The stars of the best score; none before the level is completed.
	/// </summary>
	public static int GetStars(LevelConfig level)
	{
		CampaignProgress progress = GetCampaignProgress(level.Campaign);
		int score;
		if (progress == null || !progress.levelScores.TryGetValue(level.Index, out score))
		{
			return 0;
		}
		return StarsWidget.GetStars(level, score);
	}

	/// <summary>
	/// Locked until every campaign in Requirements is finished, then RequirementsNotMet until its levelRequirements fit.
	/// </summary>
	public static UnlockState GetCampaignUnlockState(Campaign campaign)
	{
		CampaignConfig config = CampaignConfig.GetCampaign(campaign);
		if (config == null)
		{
			return UnlockState.Locked;
		}
		foreach (Campaign required in config.Requirements)
		{
			CampaignProgress progress = GetCampaignProgress(required);
			if (progress == null || progress.maxUnlockedLevelIndex <= CampaignConfig.GetCampaign(required).Levels.Count)
			{
				return UnlockState.Locked;
			}
		}
		return config.levelRequirements.Fits(campaign) ? UnlockState.Unlocked : UnlockState.RequirementsNotMet;
	}

	public static CampaignProgress GetCampaignProgress(Campaign campaign)
	{
		CampaignProgress progress;
		The.progress.campaigns.TryGetValue(campaign, out progress);
		return progress;
	}

	public static CampaignProgress GetOrAddCampaignProgress(Campaign campaign)
	{
		CampaignProgress progress = GetCampaignProgress(campaign);
		if (progress == null)
		{
			progress = new CampaignProgress { maxUnlockedLevelIndex = 1 };
			The.progress.campaigns.Add(campaign, progress);
		}
		return progress;
	}

	public static bool IsCampaignUnlocked(Campaign campaign)
	{
		return GetCampaignUnlockState(campaign) == UnlockState.Unlocked;
	}

	public static int GetTotalStars()
	{
		int stars = 0;
		foreach (CampaignConfig config in CampaignSetup.Campaigns.Values)
		{
			foreach (LevelConfig level in config.Levels)
			{
				stars += GetStars(level);
			}
		}
		return stars;
	}

	/// <summary>
	/// Offers the next level of the highest unlocked campaign; with moveToMainMenu, quitting that offer loads the menu.
	/// </summary>
	public static void StartMaxCampaign(bool moveToMainMenu)
	{
		GuiBase.ShowDifficultySelectorOrLoadLevel(GetNextLevel(GetMaxUnlockedCampaign()), null, moveToMainMenu ? ScenesLogic.LoadMenu : (Action)null);
	}

	public static Campaign GetMaxUnlockedCampaign()
	{
		Campaign max = Campaign.None;
		foreach (Campaign campaign in CampaignSetup.Campaigns.Keys)
		{
			if (campaign > max && IsCampaignUnlocked(campaign))
			{
				max = campaign;
			}
		}
		return max;
	}

	/// <summary>
	/// The campaign's highest unlocked level, level 1 again once all are completed.
	/// </summary>
	public static LevelConfig GetNextLevel(Campaign campaign)
	{
		CampaignProgress progress = GetCampaignProgress(campaign);
		return CampaignConfig.GetCampaign(campaign).GetLevelByIndex(progress == null ? 1 : progress.maxUnlockedLevelIndex, true);
	}
}
