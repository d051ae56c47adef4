// The start's campaign runs: the campaign's level files as assets, the save in PlayerPrefs, and the WorldMap scene.
using System;
using System.IO;
using UnityEngine;

public static partial class SceneBuilder
{
    /// <summary>Starts campaign level N (from 1) as a player does: the WorldMap scene, then a click on its button.</summary>
    public static void StartCampaign(int levelIndex)
    {
        StartWorldMap();
        if (CampaignConfig.GetCampaign(Campaign.FirstCampaign).GetLevelByIndex(levelIndex, false) == null)
        {
            Ended = true;
            Console.WriteLine("The campaign has no level " + levelIndex);
            return;
        }
        Printer.Click("Level" + levelIndex);
        foreach (LevelButtonNewUnity b in UnityEngine.Object.FindObjectsOfType(typeof(LevelButtonNewUnity)))
            if (b.name == "Level" + levelIndex && !b.textureOnCompleted.activeSelf && !b.textureOnActive.activeSelf)
                Console.WriteLine("Level " + levelIndex + " is locked: nothing starts.");
    }

    /// <summary>Shows the WorldMap scene of the campaign.</summary>
    public static void StartWorldMap()
    {
        LoadCampaign();
        Application.LoadLevel(Scenes.WorldMap.ToString());
    }

    /// <summary>Registers the level files, in name order, as the first campaign's level assets and loads the save.</summary>
    static CampaignConfig LoadCampaign()
    {
        Engine.Reset();
        Ended = false;
        Engine.SceneLoader = Load;
        CampaignConfig campaign = CampaignConfig.GetCampaign(Campaign.FirstCampaign);
        campaign.Levels.Clear();
        string[] files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "levels"), "*.json");
        Array.Sort(files, StringComparer.Ordinal);
        foreach (string file in files)
        {
            LevelConfig level = ReadLevel(file);
            UnityEngine.Object.DontDestroyOnLoad(level);
            level.Campaign = Campaign.FirstCampaign;
            level.Index = level.IndexTotal = campaign.Levels.Count + 1;
            campaign.Levels.Add(level);
        }
        Saves.LoadSaveOrCreateNew();
        Integration.Init();
        return campaign;
    }

    /// <summary>WorldMapLogic and, per campaign level, a LevelButtonNewLoaderUnity with its LevelButtonNewUnity.</summary>
    public static void BuildWorldMap()
    {
        new GameObject("Camera").AddComponent<Camera>();
        BuildUi();
        GameObject map = new GameObject("WorldMap");
        map.SetActive(false);
        map.AddComponent<WorldMapLogic>();
        foreach (CampaignConfig campaign in CampaignSetup.Campaigns.Values)
        {
            for (int i = 1; i <= campaign.Levels.Count; i++)
            {
                GameObject go = new GameObject("LevelButtonLoader");
                go.transform.parent = map.transform;
                go.transform.localPosition = new Vector3(0, 100 * i, 0);
                LevelButtonNewLoaderUnity loader = WidgetTree(go, typeof(LevelButtonNewLoaderUnity), 1).GetComponent<LevelButtonNewLoaderUnity>();
                loader.campaign = campaign.Campaign;
                loader.levelIndex = i;
                loader.levelButton.name = "Level" + i; // what `click` names it by
            }
        }
        map.SetActive(true);
    }
}

public static partial class Printer
{
    /// <summary>The map's level buttons, by the name that `click` takes: completed, active or locked.</summary>
    static void PrintWorldMap()
    {
        foreach (LevelButtonNewUnity b in UnityEngine.Object.FindObjectsOfType(typeof(LevelButtonNewUnity)))
            Console.WriteLine(b.name + " (" + b.campaign + "): " + (b.textureOnCompleted.activeSelf ? "completed" : b.textureOnActive.activeSelf ? "active" : "locked"));
    }
}
