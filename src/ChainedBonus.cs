using System.Collections.Generic;

public class ChainedBonus : Bonus
{
	public int days;

	public ChainedBonus(string id, List<Reward> rewards, int days) : base(id, BonusType.PER_DAY_CHAINED, rewards)
	{
		this.days = days;
	}

	/// <summary>
	/// Gives the reward of the day the chain has reached: chainedUse counts the days claimed before
	/// this one, and after the last day the rewards start over.
	/// </summary>
	public override void Process(BonusHistoryHolder history)
	{
		Grant(rewards[history.GetHistory(bonusId).chainedUse % days]);
	}
}
