using System;

public class BonusHistoryHolder
{
	public BonusHistory GetHistory(string id) { throw new NotImplementedException(); }
	public void AddHistory(string id, BonusHistory history) { throw new NotImplementedException(); }
}
