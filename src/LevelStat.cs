using UnityEngine;

/// <summary>
/// A level's result for statistics, while StatisticsSetup enables them: logged and kept in the save.
/// </summary>
public static class LevelStat
{
	public static void CollectLevelStat(int score, int stars, string data, bool won, bool replay, int usedBoosters)
	{
		if (!StatisticsSetup.statisticEnabled)
		{
			return;
		}
		string stat = The.level.FullName + ": score " + score + ", stars " + stars + (won ? ", won" : ", lost") + (replay ? ", replay" : "") + ", boosters " + usedBoosters + data;
		Debug.Log("LevelStat " + stat);
		The.progress.levelStats.Add(stat);
		Saves.Save();
	}
}
