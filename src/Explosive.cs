using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bomb or a laser. A hit (a burn next to it, a blast, a beam, a booster) sets it off on its own
/// coroutine: a bomb then hits the eight cells around it, a laser every cell from it to the edge
/// in its direction. Leftover ones go off before a loss is offered.
/// </summary>
public class Explosive : BaseColorCandy
{
	private bool exploding;

	internal override bool IsHitByNeighbours()
	{
		return true;
	}

	public override bool IsLocked()
	{
		return exploding || base.IsLocked();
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

	/// <summary>
	/// A silent one goes off without its sound.
	/// </summary>
	public override void BurnCoroutine(bool silent)
	{
		exploding = true;
		The.gameLogic.CalculateIsReady();
		if (!silent)
		{
			SoundUtils.PlaySound(GetSound());
		}

		StartCoroutine(Explode());
	}

	private IEnumerator Explode()
	{
		yield return new WaitForSeconds(0.2f);

		Cell cell = Cell;
		List<Cell> targets = new List<Cell>();
		if (kind == ItemKind.Bomb)
		{
			foreach (GameLogic.XY d in GameLogic.Neighbours8)
			{
				targets.Add(The.gameLogic.GetCell(cell.column + d.x, cell.row + d.y));
			}

			The.gameLogic.OnNeighbourKilled8(cell.column, cell.row);
		}
		else
		{
			int dx = kind == ItemKind.LaserLeft ? -1 : kind == ItemKind.LaserRight ? 1 : 0;
			int dy = kind == ItemKind.LaserUp ? -1 : kind == ItemKind.LaserDown ? 1 : 0;
			for (int i = 1; i < The.gameLogic.MaxSize; i++)
			{
				targets.Add(The.gameLogic.GetCell(cell.column + dx * i, cell.row + dy * i));
			}
		}

		Burn(GetScore(BurnKind.Splash, 1, 0, The.gameLogic.scoreMult));
		foreach (Cell target in targets)
		{
			if (target != null && target.candy != null)
			{
				target.candy.Activate(1, BurnKind.Splash);
			}
			else if (target != null)
			{
				target.ClearContent();
			}
		}
	}
}
