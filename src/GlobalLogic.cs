using System;

public static class GlobalLogic
{
	/// <summary>
	/// Boosters won during the level (the refill stars); they are spent before the owned ones.
	/// </summary>
	private static readonly DictionaryFixed<SpellKind, int> tempBoosters = new DictionaryFixed<SpellKind, int>();

	public static void ClearTempBoosters()
	{
		tempBoosters.Clear();
	}

	/// <summary>
	/// Every DynamicDifficultyFailInterval failures of a campaign level raise its limit by DynamicDifficultyBonus times the limit.
	/// </summary>
	public static int GetLimitUsingDynamicDifficulty(LevelConfig level, int limit)
	{
		CampaignConfig config = CampaignConfig.GetCampaign(level.Campaign);
		CampaignProgress progress = ProgressLogic.GetCampaignProgress(level.Campaign);
		int failed;
		if (config == null || progress == null || !progress.timesFailed.TryGetValue(level.Index, out failed))
		{
			return limit;
		}
		int interval = (int)config.DynamicDifficultyFailInterval.Get(level.Index);
		return interval > 0 ? limit + (int)Math.Round(failed / interval * config.DynamicDifficultyBonus.Get(level.Index) * limit) : limit;
	}

	public static int GetBoosterCount(SpellKind spell)
	{
		int owned, temp;
		The.progress.boosters.TryGetValue(spell, out owned);
		tempBoosters.TryGetValue(spell, out temp);
		return owned + temp;
	}

	/// <summary>
	/// F4 hands the game to the bot and back.
	/// </summary>
	public static void Cheats()
	{
		if (GlobalSetup.cheats && Utils.GetKeyDown(UnityEngine.KeyCode.F4))
		{
			GlobalSetup.bot = !GlobalSetup.bot;
			UnityEngine.Debug.Log("Bot " + GlobalSetup.bot);
		}
	}

	/// <summary>
	/// Rubies for a campaign win, valued at the level index: GoldSetup's every-win reward, plus its first-win one.
	/// </summary>
	public static void ApplyReward(LevelConfig level, bool isFirstComplete)
	{
		float rubies = GoldSetup.RubyRewardForMissionEveryWin[level.Campaign].Get(level.Index);
		if (isFirstComplete)
		{
			rubies += GoldSetup.RubyRewardForMissionOnce[level.Campaign].Get(level.Index);
		}
		Wealth.Add(WealthType.RUBIES, (int)rubies, TransactionType.BonusIncome);
	}

	public static bool CanCastNow(SpellKind spell)
	{
		return The.gameLogic != null && The.gameLogic.gameStarted && GetBoosterCount(spell) > 0;
	}

	/// <summary>
	/// Counts a loss of the campaign level being played, in the save.
	/// </summary>
	public static void UpdateTimesFailed()
	{
		if (CampaignConfig.GetCampaign(The.level.Campaign) == null)
		{
			return;
		}
		DictionaryFixed<int, int> timesFailed = ProgressLogic.GetOrAddCampaignProgress(The.level.Campaign).timesFailed;
		int failed;
		timesFailed.TryGetValue(The.level.Index, out failed);
		timesFailed[The.level.Index] = failed + 1;
		Saves.Save();
	}

	/// <summary>
	/// A negative count uses up the temporary boosters first.
	/// </summary>
	public static void AddBoosterCount(SpellKind spell, int count)
	{
		int temp, owned;
		tempBoosters.TryGetValue(spell, out temp);
		int fromTemp = Math.Min(temp, Math.Max(0, -count));
		tempBoosters[spell] = temp - fromTemp;
		The.progress.boosters.TryGetValue(spell, out owned);
		The.progress.boosters[spell] = owned + count + fromTemp;
		BoosterButton.UpdateAllButtons();
	}

	public static void AddTempBooster(SpellKind spell, int count)
	{
		int temp;
		tempBoosters.TryGetValue(spell, out temp);
		tempBoosters[spell] = temp + count;
		BoosterButton.UpdateAllButtons();
	}
}
