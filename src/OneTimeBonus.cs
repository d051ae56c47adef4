using System.Collections.Generic;

public class OneTimeBonus : Bonus
{
	public OneTimeBonus(string id, Reward reward) : base(id, BonusType.ONE_TIME, new List<Reward> { reward })
	{
	}

	/// <summary>
	/// BonusSetup checks and records the one use.
	/// </summary>
	public override void Process(BonusHistoryHolder history)
	{
		Grant(rewards[0]);
	}
}
