using System;
using System.Collections.Generic;

public class VipBonus : Bonus
{
	public VipBonus(string id, Reward reward) : base(id, BonusType.VIP, new List<Reward> { reward })
	{
	}

	/// <summary>
	/// Given once a UTC day; the caller offers it to premium players only.
	/// </summary>
	public override void Process(BonusHistoryHolder history)
	{
		BonusHistory myHistory = history.GetHistory(bonusId);
		if (myHistory != null && myHistory.lastUsed.Date == DateTime.UtcNow.Date)
			return;

		Grant(rewards[0]);
		history.AddHistory(bonusId, new BonusHistory(DateTime.UtcNow, 1));
		BonusSetupAbstract.SetHistoryInPrefs(history);
	}
}
