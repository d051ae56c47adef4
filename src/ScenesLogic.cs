using System;
using UnityEngine;

/// <summary>
/// Scene changes go through Application.LoadLevel with the names of the Scenes enum.
/// </summary>
public static class ScenesLogic
{
	public static void Replay()
	{
		Application.LoadLevel(Scenes.Game.ToString());
	}

	/// <summary>
	/// Leaves the level for the scene it was started from: the map for campaigns, the editor for
	/// editor runs and the menu otherwise.
	/// </summary>
	public static void QuitGame()
	{
		Scenes scene = Scenes.Menu;
		if (The.gameKind == GameKind.Campaign)
		{
			scene = Scenes.WorldMap;
		}
		else if (The.gameKind == GameKind.Editor)
		{
			scene = Scenes.Editor;
		}

		Application.LoadLevel(scene.ToString());
	}

	public static void LoadMenu() { throw new NotImplementedException(); }
	public static void LoadNextUnlockedLevel() { throw new NotImplementedException(); }
	public static void LoadIncompletedLevel() { throw new NotImplementedException(); }
}
