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

    static LevelConfig devLevel;

    /// <summary>Plays a level file as a dev run (GameKind.Dev), through the Game scene.</summary>
    public static void StartDev(string levelFile)
    {
        StartDev(ReadLevel(levelFile));
    }

    /// <summary>Plays the level as a dev run; it is copied through its JSON, as Engine.Reset destroys its object.</summary>
    public static void StartDev(LevelConfig level)
    {
        string name = level.name, data = level.Serialize();
        Engine.Reset();
        Ended = false;
        Engine.SceneLoader = Load;
        The.gameKind = GameKind.Dev;
        devLevel = LevelFrom(name, data);
        Application.LoadLevel("Game");
    }

    public static void Load(string scene)
    {
        switch (scene)
        {
            case "Game":
                BuildGame();
                break;
            case "WorldMap":
                BuildWorldMap();
                break;
            default:
                Ended = true;
                Console.WriteLine("Scene " + scene + " requested: the run ends here.");
                break;
        }
    }

    /// <summary>Reads a level file into a LevelConfig on an inactive prefab object.</summary>
    public static LevelConfig ReadLevel(string path)
    {
        return LevelFrom(System.IO.Path.GetFileNameWithoutExtension(path), System.IO.File.ReadAllText(path));
    }

    static LevelConfig LevelFrom(string name, string json)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(go);
        LevelConfig level = go.AddComponent<LevelConfig>();
        level.Deserialize(json);
        return level;
    }

    /// <summary>The candy component of each item kind's prefab; the prefabs of kinds missing here are art only.</summary>
    static readonly Dictionary<ItemKind, Type> candyTypes = new Dictionary<ItemKind, Type>
    {
        { ItemKind.Normal, typeof(NormalCandy) }, { ItemKind.Quad, typeof(Quad) }, { ItemKind.Balloon, typeof(Balloon) },
        { ItemKind.Obstacle, typeof(Blocker) }, { ItemKind.StaticObstacle, typeof(Blocker) }, { ItemKind.Lock, typeof(Blocker) },
        { ItemKind.Creme, typeof(Blocker) }, { ItemKind.CremeDouble, typeof(Blocker) }, { ItemKind.Gold1Creme, typeof(Blocker) },
        { ItemKind.Gold2Creme, typeof(Blocker) }, { ItemKind.Gold3Creme, typeof(Blocker) }, { ItemKind.Gold1CremeDouble, typeof(Blocker) },
        { ItemKind.Gold2CremeDouble, typeof(Blocker) }, { ItemKind.Gold3CremeDouble, typeof(Blocker) },
        { ItemKind.Harvest, typeof(Harvest) }, { ItemKind.Toy, typeof(Collectible) }, { ItemKind.Animal, typeof(Collectible) },
        { ItemKind.Key, typeof(Collectible) }, { ItemKind.Bomb, typeof(Bomb) }, { ItemKind.LaserLeft, typeof(Explosive) },
        { ItemKind.LaserUp, typeof(Explosive) }, { ItemKind.LaserRight, typeof(Explosive) }, { ItemKind.LaserDown, typeof(Explosive) },
    };

    static readonly SpellKind[] boosterSpells = { SpellKind.AirBalloon, SpellKind.CrossRocket, SpellKind.QuadKiller, SpellKind.Shuffle, SpellKind.TimeFreeze, SpellKind.AddMoves, SpellKind.AddTime };

    static Type ContentType(CellKind kind)
    {
        string name = kind.ToString();
        if (name.EndsWith("Double") || kind == CellKind.JellyToy2)
            return typeof(Jelly2);
        if (kind == CellKind.JellyToy)
            return typeof(JellyToy);
        return name.EndsWith("Jelly") && kind != CellKind.MovingJelly ? typeof(Jelly) : typeof(NormalContent);
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// The Game scene: camera, UI root, sounds, booster buttons, HUD, prefabs and the GameLogic object with its
    /// ScreenManager, board and water flow, built inactive and then activated, as a scene load wakes them.
    /// </summary>
    public static void BuildGame()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        BuildUi();
        GameObject scene = new GameObject("Game");
        scene.SetActive(false);

        SoundFxManager sound = Child(scene, "Sound").AddComponent<SoundFxManager>();
        foreach (FieldInfo f in typeof(SoundFxManager).GetFields())
        {
            if (f.FieldType == typeof(AudioClip))
                f.SetValue(sound, Clip(f.Name));
            else if (f.FieldType == typeof(AudioClip[]))
                f.SetValue(sound, new[] { Clip(f.Name) });
        }
        sound.activateBooster = new List<SpellAudioClip>();
        sound.cellKill = new List<CellKindAudioClip>();
        foreach (CellKind kind in Enum.GetValues(typeof(CellKind)))
            sound.cellKill.Add(new CellKindAudioClip { kind = kind, clip = Clip("kill" + kind) });

        GameGuiJelly gui = Child(scene, "Hud").AddComponent<GameGuiJelly>();
        foreach (SpellKind spell in boosterSpells)
        {
            GameObject button = Child(scene, "Booster" + spell);
            button.AddComponent<BoosterButton>().spell = spell;
            WidgetTree(button, typeof(BoosterButton), 1);
            if (spell == ScoresSetup.RefillSpell)
                gui.refillButton = button.transform;
        }
        gui.starPrefab = Prefab("Star");
        WidgetTree(gui.gameObject, typeof(GameGuiJelly), 1);
        // The HUD's exit button opens the quit dialog.
        EventDelegate.Set(Child(gui.gameObject, "ExitButton").AddComponent<UIButton>().onClick, () => QuitMissionPopup.ShowPopup(The.level));

        GameObject prefabsObject = Child(scene, "GamePrefabs");
        AddGamePrefabs(prefabsObject);

        GameObject logicObject = Child(scene, "GameLogic");
        logicObject.AddComponent<ScreenManager>();
        GameLogic logic = logicObject.AddComponent<GameLogic>();
        logic.waterFlow = AddWaterFlow(logicObject);
        logic.Prefabs = prefabsObject;
        logic.Board = Child(logicObject, "Board").transform;
        logic.CandiesHolder = Child(logic.Board.gameObject, "Candies").transform;
        logic.prefabConfig = new List<PrefabConfig>(); // BuildUi gave PrefabLibrary the popups
        logic.DevLevel = devLevel;
        scene.SetActive(true);
    }

    /// <summary>
    /// GamePrefabs on the object: a prefab per item kind and colour (with the kind's candy component, once it
    /// has one) and per cell kind (with its content), the frame's corner pieces, and blank art for the rest.
    /// </summary>
    public static GamePrefabs AddGamePrefabs(GameObject go)
    {
        GamePrefabs prefabs = go.AddComponent<GamePrefabs>();
        foreach (FieldInfo f in typeof(GamePrefabs).GetFields())
        {
            if (f.FieldType == typeof(GameObject))
                f.SetValue(prefabs, Prefab(f.Name));
            else if (f.FieldType == typeof(Texture2D))
                f.SetValue(prefabs, new Texture2D(1, 1) { name = f.Name });
            else if (f.FieldType == typeof(GameObject[]))
            {
                GameObject[] list = new GameObject[6];
                for (int i = 0; i < list.Length; i++)
                    list[i] = Prefab(f.Name + i, typeof(SpriteRenderer));
                f.SetValue(prefabs, list);
            }
        }
        prefabs.corners = new CornerFiller();
        for (int mask = 1; mask < 15; mask++)
            prefabs.corners.pieces[mask] = Prefab("Corner" + mask);
        foreach (ItemKind kind in Enum.GetValues(typeof(ItemKind)))
        {
            foreach (ColorKind color in Enum.GetValues(typeof(ColorKind)))
            {
                if (kind == ItemKind.None || CandyHelper.HasColor(kind) != (color != ColorKind.Random))
                    continue;
                Type candy;
                GameObject prefab = Prefab(kind + "" + color, candyTypes.TryGetValue(kind, out candy) ? new[] { candy } : Type.EmptyTypes);
                if (prefab.GetComponent<CandyObject>() != null)
                    prefab.GetComponent<CandyObject>().kind = kind;
                if (prefab.GetComponent<BaseColorCandy>() != null)
                    prefab.GetComponent<BaseColorCandy>().color = color;
                prefabs.items.Add(new ItemPrefab { kind = kind, color = color, prefab = prefab });
            }
        }
        foreach (CellKind kind in Enum.GetValues(typeof(CellKind)))
            prefabs.cells.Add(new CellPrefab { kind = kind, prefab = Prefab(kind.ToString(), ContentType(kind)) });
        return prefabs;
    }

    /// <summary>
    /// A tap on the cell: the press and the release reach its candy, or its content when it has none, and
    /// the frame that handles them runs (objects they destroy go at its end, as in Unity).
    /// </summary>
    public static void Tap(int x, int y)
    {
        Cell cell = The.gameLogic.GetCell(x, y);
        Component target = cell == null ? null : cell.candy != null ? cell.candy : (Component)cell.content;
        if (target == null)
        {
            Console.WriteLine("Nothing to tap at " + x + " " + y);
            return;
        }
        target.SendMessage("OnPress", true);
        target.SendMessage("OnPress", false);
        Engine.Frame();
    }

    /// <summary>True once the level is decided: its win or lose popup is open, or its scene is gone.</summary>
    public static bool LevelOver()
    {
        return The.gameLogic == null || IngamePopup.popups.Exists(p => p is WinLevelPopup || p is LoseLevelPopup);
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

    /// <summary>Popups whose code wires their own exits (LoseLevelPopup: play, map, and the cross that Escape presses); their prefabs have no plain close button.</summary>
    static readonly Type[] ownExits = { typeof(LoseLevelPopup) };

    /// <summary>A prefab per popup class, with a child widget for each of its public widget fields.</summary>
    public static List<PrefabConfig> PopupPrefabs()
    {
        List<PrefabConfig> list = new List<PrefabConfig>();
        foreach (Type t in typeof(IngamePopup).Assembly.GetTypes())
            if (t.IsSubclassOf(typeof(IngamePopup)) && !t.IsAbstract)
                list.Add(new PrefabConfig { prefab = WidgetTree(Prefab(t.Name), t, 2) });
        return list;
    }

    /// <summary>Adds the component and fills its public Component and GameObject fields with children, and its null Lists with empty ones, as Unity's serializer does.</summary>
    public static GameObject WidgetTree(GameObject go, Type type, int depth)
    {
        Component c = go.GetComponent(type) ?? go.AddComponent(type);
        foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(c) as UnityEngine.Object != null || (f.Name == "CloseButton" && Array.IndexOf(ownExits, type) >= 0))
                continue;
            if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (f.GetValue(c) == null)
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
            else if (f.FieldType == typeof(GameObject))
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
