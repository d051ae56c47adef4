using System;

public class OneTimeBonus : Bonus
{
	public OneTimeBonus(string id, Reward reward) { throw new NotImplementedException(); }
	public override void Process(BonusHistoryHolder history) { throw new NotImplementedException(); }
}
