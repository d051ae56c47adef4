using System;

public static class LevelStat
{
	public static void CollectLevelStat(int score, int stars, string data, bool won, bool replay, int usedBoosters) { throw new NotImplementedException(); }
}
