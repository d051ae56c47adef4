using System;

public static class CandyHelper
{
	/// <summary>
	/// Only the Quad spans more than one cell (2×2, anchored at its top-left cell).
	/// </summary>
	public static bool IsMultiCellCandy(ItemKind kind)
	{
		return kind == ItemKind.Quad;
	}

	/// <summary>
	/// Kinds drawn with a colour; the others ignore the stored colour.
	/// </summary>
	public static bool HasColor(ItemKind kind)
	{
		switch (kind)
		{
		case ItemKind.Normal:
		case ItemKind.Bomb:
		case ItemKind.Diamond:
		case ItemKind.Harvest:
		case ItemKind.Quad:
			return true;
		}
		return false;
	}

	public static void GetCandyDimensions(ItemKind kind, out int width, out int height)
	{
		width = height = IsMultiCellCandy(kind) ? 2 : 1;
	}
}
