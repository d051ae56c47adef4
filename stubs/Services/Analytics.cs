// Stand-in for the analytics and ads SDK wrappers the game calls (not rebuilt): every hit is only logged, and no ad is ever shown.
using UnityEngine;

public static class VascoHelper
{
	public static void SendAppScreenHit(string screen, string details)
	{
		Debug.Log("Analytics screen: " + screen + " " + details);
	}
}

public static class ZenmerexHelper
{
	/// <summary>Fullscreen ads asked for so far; none of them is shown.</summary>
	public static int adsRequested;

	public static void SendEventHit(string category, string action, string label, int value)
	{
		Debug.Log("Analytics event: " + category + "/" + action + "/" + label + "/" + value);
	}

	public static bool ShowAdsNow()
	{
		return true;
	}

	public static void ShowFullscreenAd(float delay)
	{
		adsRequested++;
		Debug.Log("Ad requested (not shown)");
	}
}
