// The start's scene builder: makes, in code, the objects that the game's Unity scenes and prefabs
// would hold, as the engine does when it loads them. Tests build their scenes through it too.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class SceneBuilder
{
    /// <summary>Set when a scene this host doesn't build is requested; the run ends there.</summary>
    public static bool Ended;
    public static string EndedScene;

    static LevelConfig devLevel;

    /// <summary>Plays a level file as a dev run (GameKind.Dev), through the Game scene.</summary>
    public static void StartDev(string levelFile)
    {
        Engine.Reset();
        Ended = false;
        Engine.SceneLoader = Load;
        The.gameKind = GameKind.Dev;
        devLevel = ReadLevel(levelFile);
        Application.LoadLevel("Game");
    }

    public static void StartCampaign(int levelIndex)
    {
        throw new NotImplementedException();
    }

    public static void Load(string scene)
    {
        switch (scene)
        {
            case "Game":
                BuildGame();
                break;
            default:
                Ended = true;
                EndedScene = scene;
                Console.WriteLine("Scene " + scene + " requested: the run ends here.");
                break;
        }
    }

    /// <summary>Reads a level file into a LevelConfig on an inactive prefab object.</summary>
    public static LevelConfig ReadLevel(string path)
    {
        GameObject go = new GameObject(System.IO.Path.GetFileNameWithoutExtension(path));
        go.SetActive(false);
        LevelConfig level = go.AddComponent<LevelConfig>();
        level.Deserialize(System.IO.File.ReadAllText(path));
        return level;
    }

    public static void BuildGame()
    {
        throw new NotImplementedException();
    }

    public static void Tap(int x, int y)
    {
        throw new NotImplementedException();
    }

    public static bool LevelOver()
    {
        throw new NotImplementedException();
    }

    /// <summary>An inactive holder: its children are prefabs, active themselves but outside the scene.</summary>
    static GameObject holder;

    public static GameObject Prefab(string name, params Type[] components)
    {
        if (holder == null)
        {
            holder = new GameObject("Prefabs");
            holder.SetActive(false);
        }
        GameObject go = new GameObject(name);
        go.transform.parent = holder.transform;
        foreach (Type t in components)
            go.AddComponent(t);
        return go;
    }

    /// <summary>A prefab per popup class, with a child widget for each of its public widget fields.</summary>
    public static List<PrefabConfig> PopupPrefabs()
    {
        List<PrefabConfig> list = new List<PrefabConfig>();
        foreach (Type t in typeof(IngamePopup).Assembly.GetTypes())
            if (t.IsSubclassOf(typeof(IngamePopup)) && !t.IsAbstract)
                list.Add(new PrefabConfig { prefab = WidgetTree(Prefab(t.Name), t, 2) });
        return list;
    }

    /// <summary>Adds the component and fills its public Component and GameObject fields with children.</summary>
    public static GameObject WidgetTree(GameObject go, Type type, int depth)
    {
        Component c = go.GetComponent(type) ?? go.AddComponent(type);
        foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(c) as UnityEngine.Object != null)
                continue;
            if (f.FieldType == typeof(GameObject))
            {
                GameObject child = new GameObject(f.Name);
                child.transform.parent = go.transform;
                f.SetValue(c, child);
            }
            else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && depth > 0)
            {
                GameObject child = new GameObject(f.Name);
                child.transform.parent = go.transform;
                f.SetValue(c, f.FieldType == typeof(Transform) ? child.transform : WidgetTree(child, f.FieldType, depth - 1).GetComponent(f.FieldType));
            }
        }
        return go;
    }
}
