/// <summary>
/// A bomb: an explosive (see Explosive) with a colour. A hit sets it off (CandyObject.Explode).
/// </summary>
public class Bomb : BaseColorCandy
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
