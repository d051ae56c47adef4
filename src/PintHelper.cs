using UnityEngine;

public static class PintHelper
{
	internal static bool WasHacked;

	/// <summary>
	/// Marks the run as hacked once any protected number of the level fails its check copy.
	/// </summary>
	public static void CheckHacking()
	{
		GameLogic g = The.gameLogic;
		if (!WasHacked && !(g.score.IsValid() && g.MoveLimit.IsValid() && g.TimeLimit.IsValid() && g.passedTime.IsValid() &&
		                    g.totalNoOfJellies.IsValid() && g.totalNoOfChocolate.IsValid() && g.totalNoOfMovingJellies.IsValid()))
		{
			WasHacked = true;
			Debug.LogError("Protected value changed outside the game");
		}
	}
}
