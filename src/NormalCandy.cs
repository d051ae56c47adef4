/// <summary>
/// A plain coloured candy: it can chain only while uncaged, and a successful kill reports its
/// colour.
/// </summary>
public class NormalCandy : BaseColorCandy
{
	internal override bool CanJoinChain()
	{
		return cage == null;
	}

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
