/*
 * A bonus has an id, a type and a list of rewards. Each subclass implements Process against the
 * shared history holder and pays out through Grant, which adds rubies as bonus income.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class Bonus
{
	public string bonusId;
	public BonusType bonusType;
	public List<Reward> rewards;

	protected Bonus(string id, BonusType type, List<Reward> rewards)
	{
		bonusId = id;
		bonusType = type;
		this.rewards = rewards;
	}

	public abstract void Process(BonusHistoryHolder history);

	/// <summary>
	/// Bonuses give rubies only; any other reward type is rejected.
	/// </summary>
	protected void Grant(Reward reward)
	{
		// The check runs before the log and the credit, so a rejected reward changes nothing.
		if (reward.type != RewardType.RUBIES)
			throw new ArgumentOutOfRangeException("reward");

		Debug.Log("Bonus " + bonusId + ": " + reward.amount + " " + reward.type);
		Wealth.Add(WealthType.RUBIES, reward.amount, TransactionType.BonusIncome);
	}
}
