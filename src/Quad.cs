using System.Collections.Generic;

/// <summary>
/// Four normals of a colour merged on a 2x2 square, anchored at its top-left cell: it joins chains
/// of its colour, counting four, burns as one and falls when both cells under it are free.
/// </summary>
public class Quad : BaseColorCandy
{
	internal override bool CanJoinChain()
	{
		return true;
	}

	internal override List<Cell> GetCells()
	{
		List<Cell> cells = new List<Cell>();
		int width, height;
		CandyHelper.GetCandyDimensions(kind, out width, out height);
		for (int y = 0; y < height; y++)
		{
			for (int x = 0; x < width; x++)
			{
				Cell cell = The.gameLogic.GetCell(Cell.column + x, Cell.row + y);
				if (cell != null)
				{
					cells.Add(cell);
				}
			}
		}

		return cells;
	}

	public override bool CanFallDown()
	{
		if (IsLocked() || Cell == null)
		{
			return false;
		}

		foreach (Cell cell in GetCells())
		{
			Cell below = The.gameLogic.GetCell(cell.column, cell.row + 1);
			if (below == null || !below.cellConfig.isAvalable || below.candy != null && below.candy != this)
			{
				return false;
			}
		}

		return true;
	}

	public override bool CanFallDiagonal()
	{
		return false;
	}
}
