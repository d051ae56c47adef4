using System.Collections.Generic;

/// <summary>
/// What the client shows of a bonus.
/// </summary>
public class BonusResponse
{
	public string bonusId;
	public BonusType bonusType;
	public List<Reward> rewards;

	public static BonusResponse GetAsBonusResponse(Bonus bonus)
	{
		return new BonusResponse { bonusId = bonus.bonusId, bonusType = bonus.bonusType, rewards = bonus.rewards };
	}
}
