public class NormalCandy : BaseColorCandy
{
	public override ItemKind GetKind() { return ItemKind.Normal; }

	internal override bool Kill(int score)
	{
		if (!base.Kill(score))
		{
			return false;
		}

		The.gameLogic.OnNormalCandyKilled(color);
		return true;
	}
}
