using System;
using System.Collections.Generic;

public class ChainedBonus : Bonus
{
	public int days;

	public ChainedBonus(string id, List<Reward> rewards, int days) { throw new NotImplementedException(); }
	public override void Process(BonusHistoryHolder history) { throw new NotImplementedException(); }
}
