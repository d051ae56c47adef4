using System;

/// <summary>
/// An item that doesn't join chains and takes hits (a burn next to it, a blast, a beam, a booster):
/// it breaks after its cell's lives (at least one hit), scoring and sounding by its kind; a double
/// creme turns into its single one. A static obstacle never moves or breaks.
/// </summary>
public class Blocker : CandyObject
{
	private int lives;

	internal override void Init(CellConfig config)
	{
		base.Init(config);
		lives = config.lives;
	}

	protected override bool CanMove()
	{
		return kind != ItemKind.StaticObstacle && base.CanMove();
	}

	internal override bool IsHitByNeighbours()
	{
		return kind != ItemKind.StaticObstacle || base.IsHitByNeighbours();
	}

	internal override bool Kill(int score)
	{
		if (kind == ItemKind.StaticObstacle || IsLocked())
		{
			return false;
		}

		if (--lives > 0)
		{
			return true;
		}

		SoundUtils.PlaySound(GetSound());
		string name = kind.ToString();
		if (name.EndsWith("Double"))
		{
			Cell cell = Cell;
			The.gameLogic.AddScoreNoMult(score, gameObject, ColorKind.Random);
			KillSilent(true);
			cell.FillCandy(null, (ItemKind)Enum.Parse(typeof(ItemKind), name.Replace("Double", "")), null);
			return true;
		}

		Burn(score);
		return true;
	}
}
