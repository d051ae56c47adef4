/// <summary>
/// A toy, animal or key: it takes no colour, falls, doesn't join chains and takes no hit but on its
/// cage. Resting on a collector cell or at the bottom of its column it is collected toward the targets;
/// a key of the section's start board also counts down the gate locks.
/// </summary>
public class Collectible : CandyObject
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
