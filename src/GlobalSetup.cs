using System;

public static class GlobalSetup
{
	public static bool bot;
	public static bool developer;
	public static bool cheats;

	public static void CheckProjectSettings() { throw new NotImplementedException(); }
	public static bool IsVipEnabled() { throw new NotImplementedException(); }
}
