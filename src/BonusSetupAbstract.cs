using System;

public class BonusSetupAbstract
{
	public static BonusHistoryHolder GetBonusHistory() { throw new NotImplementedException(); }
	public static void SetHistoryInPrefs(BonusHistoryHolder holder) { throw new NotImplementedException(); }
}
