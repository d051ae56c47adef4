using System;

public static class PintHelper
{
	internal static bool WasHacked;

	public static void CheckHacking() { throw new NotImplementedException(); }
}
