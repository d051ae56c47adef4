using System;
using UnityEngine;

/// <summary>
/// Lays the board's frame on the corners of the cells: each corner gets the piece for which of its
/// four cells are filled (bit 1 up-left, 2 up-right, 4 down-left, 8 down-right), none when all
/// four or none are.
/// </summary>
[Serializable]
public class CornerFiller
{
	public GameObject[] pieces = new GameObject[16];

	public void FillCorners(int columns, int rows, Func<int, int, bool> isFilled, Action<int, int, GameObject> place)
	{
		for (int x = -1; x <= columns + 1; x++)
		{
			for (int y = -1; y <= rows + 1; y++)
			{
				int mask = (isFilled(x - 1, y - 1) ? 1 : 0) | (isFilled(x, y - 1) ? 2 : 0) | (isFilled(x - 1, y) ? 4 : 0) | (isFilled(x, y) ? 8 : 0);
				if (pieces[mask] != null)
				{
					place(x, y, pieces[mask]);
				}
			}
		}
	}
}
