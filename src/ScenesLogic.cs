using UnityEngine;

/// <summary>
/// Scene changes go through Application.LoadLevel with the names of the Scenes enum.
/// </summary>
public static class ScenesLogic
{
	/// <summary>
	/// A level needs a life: without one the life and VIP offer opens instead.
	/// </summary>
	public static void Replay()
	{
		if (!Wealth.IsLivesOk())
		{
			GuiBase.ShowLifeAndVipPopup();
			return;
		}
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

	public static void LoadMenu()
	{
		Application.LoadLevel(Scenes.Menu.ToString());
	}

	public static void LoadNextUnlockedLevel()
	{
		LoadCampaignLevel(ProgressLogic.GetNextLevel(ProgressLogic.GetMaxUnlockedCampaign()));
	}

	/// <summary>
	/// Plays the first level of an unlocked campaign still short of three stars, to earn stars.
	/// </summary>
	public static void LoadIncompletedLevel()
	{
		foreach (CampaignConfig config in CampaignSetup.Campaigns.Values)
		{
			if (ProgressLogic.IsCampaignUnlocked(config.Campaign))
			{
				foreach (LevelConfig level in config.Levels)
				{
					if (ProgressLogic.GetStars(level) < 3)
					{
						LoadCampaignLevel(level);
						return;
					}
				}
			}
		}
		LoadNextUnlockedLevel();
	}

	public static void LoadCampaignLevel(LevelConfig level)
	{
		The.gameKind = GameKind.Campaign;
		The.nextLevel = level;
		Replay();
	}
}
