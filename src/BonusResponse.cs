using System;

public class BonusResponse
{
	public static BonusResponse GetAsBonusResponse(Bonus bonus) { throw new NotImplementedException(); }
}
