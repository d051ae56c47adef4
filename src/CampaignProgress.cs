using System;

/// <summary>
/// A campaign's part of the save, by level index (from 1): best scores of completed levels and failures.
/// </summary>
[Serializable]
public class CampaignProgress
{
	public int maxUnlockedLevelIndex;
	public DictionaryFixed<int, int> levelScores = new DictionaryFixed<int, int>();
	public DictionaryFixed<int, int> timesFailed = new DictionaryFixed<int, int>();
}
