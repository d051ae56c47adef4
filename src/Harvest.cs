/// <summary>
/// A harvest: a collectible (see Collectible) with a colour.
/// </summary>
public class Harvest : BaseColorCandy
{
	public override void CheckBurn()
	{
		CheckCollected();
	}

	internal override bool Kill(int score)
	{
		return false;
	}
}
