using UnityEngine;

public class BonusSetupAbstract
{
	private const string HistoryKey = "BonusHistory";

	/// <summary>
	/// The history saved in PlayerPrefs, or an empty one when none is saved.
	/// </summary>
	public static BonusHistoryHolder GetBonusHistory()
	{
		return BonusHistoryHolder.Deserialize(PlayerPrefs.GetString(HistoryKey)) ?? new BonusHistoryHolder();
	}

	public static void SetHistoryInPrefs(BonusHistoryHolder holder)
	{
		PlayerPrefs.SetString(HistoryKey, holder.Serialize());
		PlayerPrefs.Save();
	}
}
