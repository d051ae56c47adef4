using UnityEngine;

public static class GlobalSetup
{
	public static bool bot;
	public static bool developer;
	public static bool cheats;
	public static bool vip = true;

	/// <summary>
	/// The game needs a screen to lay the board and the popups on.
	/// </summary>
	public static void CheckProjectSettings()
	{
		if (Screen.width <= 0 || Screen.height <= 0)
		{
			Debug.LogError("Screen size is not set: " + Screen.width + "x" + Screen.height);
		}
	}

	public static bool IsVipEnabled()
	{
		return vip;
	}
}
