using System;

public class VipBonus : Bonus
{
	public VipBonus(string id, Reward reward) { throw new NotImplementedException(); }
	public override void Process(BonusHistoryHolder history) { throw new NotImplementedException(); }
}
