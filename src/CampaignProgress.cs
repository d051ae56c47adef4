using System;

[Serializable]
public class CampaignProgress
{
	public int maxUnlockedLevelIndex;
}
