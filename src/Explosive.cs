/// <summary>
/// A laser: it takes no colour. A hit (a burn next to it, a blast, a beam, a booster) sets it off
/// (CandyObject.Explode); leftover ones go off before a loss is offered.
/// </summary>
public class Explosive : CandyObject
{
	internal override bool IsHitByNeighbours()
	{
		return true;
	}

	public override bool CanExplode()
	{
		return !IsLocked();
	}

	internal override bool Kill(int score)
	{
		if (!CanExplode())
		{
			return false;
		}

		BurnCoroutine(false);
		return true;
	}

	public override void BurnCoroutine(bool silent)
	{
		Explode(silent);
	}
}
