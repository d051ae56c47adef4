using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chain being played: the group of same-coloured candies that join chains (uncaged normals and
/// quads) linked through up, down, left and right neighbours. It burns on release when it covers at
/// least MinLength cells.
/// </summary>
public static class Chain
{
	public const int MinLength = 2;

	internal static List<CandyObject> chain = new List<CandyObject>();

	public static List<CandyObject> CalculateComponent(CandyObject candy)
	{
		List<CandyObject> component = new List<CandyObject> { candy };
		for (int i = 0; i < component.Count && candy.CanJoinChain(); i++)
		{
			foreach (Cell cell in component[i].GetCells())
			{
				foreach (GameLogic.XY d in GameLogic.Neighbours4)
				{
					Cell next = The.gameLogic.GetCell(cell.column + d.x, cell.row + d.y);
					CandyObject other = next == null ? null : next.candy;
					if (other != null && other.CanJoinChain() && other.GetColor() == candy.GetColor() && !component.Contains(other))
					{
						component.Add(other);
					}
				}
			}
		}

		return component;
	}

	/// <summary>
	/// depth is the cells the chain covers. Every candy must rest, unburned, on a visible cell.
	/// </summary>
	public static bool CanBurnChain(List<CandyObject> candies, CandyObject start, out int depth)
	{
		depth = 0;
		foreach (CandyObject candy in candies)
		{
			if (!candy.Ready || candy.IsLocked() || candy.Cell == null || !candy.Cell.IsVisible())
			{
				return false;
			}

			int width, height;
			CandyHelper.GetCandyDimensions(candy.GetKind(), out width, out height);
			depth += width * height;
		}

		return depth >= MinLength && candies.Contains(start);
	}

	public static bool IsEmpty() { return chain.Count == 0; }

	/// <summary>
	/// Burns the chain if it may burn, each candy scored with the multiplier this move raises, then
	/// makes the move. The chain is dropped either way.
	/// </summary>
	public static bool CheckAndBurn(CandyObject candy)
	{
		List<CandyObject> burning = chain;
		chain = new List<CandyObject>();
		int depth;
		if (!CanBurnChain(burning, candy, out depth))
		{
			SoundUtils.PlaySound(SoundFxManager.instance.wrongClick);
			return false;
		}

		int mult = The.gameLogic.scoreMult++;
		for (int i = 0; i < burning.Count; i++)
		{
			burning[i].Kill(ScoresSetup.GetScore(burning[i].GetKind(), BurnKind.Direct, burning.Count, i, mult));
		}

		SoundUtils.PlaySound(SoundFxManager.instance.destroyOfNormalCandy);
		The.gameLogic.MakeMove();
		// The burned candies are locked now; the rest of this frame must not see a ready board.
		The.gameLogic.CalculateIsReady();
		return true;
	}

	/// <summary>
	/// The touch path of a cell: a press starts the chain at its candy, or hands the cell to the
	/// armed booster; the release burns the chain. Touches count only while the level is playing.
	/// </summary>
	internal static void Touch(Cell cell, bool pressed)
	{
		GameLogic logic = The.gameLogic;
		bool playing = logic.IsGamePlaying() && !logic.IsInputLocked() && !IngamePopup.PopupsShown();
		if (!pressed)
		{
			if (playing && chain.Count > 0)
			{
				CheckAndBurn(chain[0]);
			}

			chain = new List<CandyObject>();
		}
		else if (playing && logic.CustomTouch != null)
		{
			logic.CustomTouch(cell);
		}
		else if (playing && cell.candy != null)
		{
			chain = CalculateComponent(cell.candy);
		}
	}
}
