using System;

public abstract class Bonus
{
	public string bonusId;
	public BonusType bonusType;

	public abstract void Process(BonusHistoryHolder history);
}
