using System;

public class BonusHistory
{
	public DateTime lastUsed = DateTime.MinValue;
	public int chainedUse;
	public bool oneTimeAllowed = true;

	public BonusHistory() { }

	public BonusHistory(DateTime lastUsed, int chainedUse)
	{
		this.lastUsed = lastUsed;
		this.chainedUse = chainedUse;
	}
}
