// Stand-in for the sign-in and friends services (not rebuilt): no account ever signs in and the player has no friends.
using UnityEngine;

public static class Auth
{
	public static bool CanLogin()
	{
		return false;
	}

	public static bool CanLoginWithFacebook()
	{
		return false;
	}

	public static bool CanLoginWithGoogle()
	{
		return false;
	}

	/// <summary>A sign-in attempt, which always fails here.</summary>
	public static void Login(string provider)
	{
		Debug.Log("Auth: sign-in with " + provider + " failed, no account service");
	}
}

public static class Friends
{
	public static int GetFriendsCount()
	{
		return 0;
	}

	public static bool IsFriendsSupported()
	{
		return false;
	}

	public static void InviteFriends()
	{
		Debug.Log("Friends: no friends service, invite not sent");
	}

	public static void SendLife(string friend)
	{
		Debug.Log("Friends: no friends service, life for " + friend + " not sent");
	}
}
