/// <summary>
/// A reward type paired with an amount, both set by the constructor.
/// </summary>
public class Reward
{
	public RewardType type;
	public int amount;

	public Reward(RewardType type, int amount)
	{
		this.type = type;
		this.amount = amount;
	}
}
