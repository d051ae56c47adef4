using System;

public static class CandyHelper
{
	public static bool IsMultiCellCandy(ItemKind kind) { throw new NotImplementedException(); }
	public static bool HasColor(ItemKind kind) { throw new NotImplementedException(); }
	public static void GetCandyDimensions(ItemKind kind, out int width, out int height) { throw new NotImplementedException(); }
}
