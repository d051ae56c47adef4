/// <summary>
/// A balloon floats: it stays where it is until hits break it.
/// </summary>
public class Balloon : Blocker
{
	protected override bool CanMove()
	{
		return false;
	}

	/// <summary>
	/// The air balloon: every visible candy of the colour is hit.
	/// </summary>
	public static void ActivateCandiesWithColor(ColorKind color)
	{
		foreach (CandyObject candy in The.gameLogic.GetVisibleCandies())
		{
			BaseColorCandy colored = candy as BaseColorCandy;
			if (colored != null && colored.FitColor(color))
			{
				colored.Activate(1, BurnKind.Splash);
			}
		}
	}
}
