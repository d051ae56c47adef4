// The start's editor mode: draws EditorGui every GUI pass, prints the controls and feeds input.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class EditorHost
{
    /// <summary>The window the editor draws in; the palette sits at its right edge.</summary>
    static readonly Vector2 rectSize = new Vector2(1280, 800);

    public static LevelConfig Level;
    public static GamePrefabs Prefabs;
    /// <summary>How many times the editor called the save it was given.</summary>
    public static int Saves;
    static string file;

    public static int Run(string levelFile)
    {
        Open(levelFile);
        Print(Pass());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            Print(Command(line));
        }
        return 0;
    }

    /// <summary>Makes the level file, or a new level when there is none, the edited level.</summary>
    public static void Open(string levelFile)
    {
        Engine.Reset();
        Saves = 0;
        file = levelFile ?? "level.json";
        Prefabs = SceneBuilder.AddGamePrefabs(SceneBuilder.Prefab("GamePrefabs"));
        Level = levelFile != null && File.Exists(levelFile) ? SceneBuilder.ReadLevel(levelFile) : EditorGui.CreateNewLevel();
        EditorGui.OnLevelChanged(Level);
    }

    /// <summary>One GUI pass: the queued input is answered, the controls drawn are returned.</summary>
    public static List<GuiControl> Pass()
    {
        Engine.BeginGuiPass();
        try
        {
            EditorGui.DrawEditor(Level, rectSize, Placeholder, Prefabs, () => Saves++, 0, GUI.skin);
        }
        catch (Exception e)
        {
            Debug.LogError(e); // as Unity logs an OnGUI exception and goes on
        }
        return Engine.EndGuiPass();
    }

    /// <summary>Runs one command in a pass and returns the controls of the pass after it.</summary>
    public static List<GuiControl> Command(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "click":
                Engine.QueueClick(string.Join(" ", w, 1, w.Length - 1));
                break;
            case "cell":
                int size = EditorGui.cellSize;
                Engine.QueueClickAt((int.Parse(w[1]) + 0.5f) * size, EditorGui.boardTop + (int.Parse(w[2]) + 0.5f) * size, w.Length > 3 && w[3] == "right" ? 1 : 0);
                break;
            case "type":
                Engine.QueueText(w[1], string.Join(" ", w, 2, w.Length - 2));
                break;
            case "select":
                Engine.QueueSelect(w[1], int.Parse(w[2]));
                break;
            case "save":
                File.WriteAllText(file, Level.Serialize());
                Console.WriteLine("saved " + file);
                break;
            default:
                Console.WriteLine("commands: click LABEL, cell X Y [right], type FIELD TEXT, select GRID N, save, quit");
                break;
        }
        Pass();
        return Pass();
    }

    static void Print(List<GuiControl> controls)
    {
        foreach (GuiControl c in controls)
            Console.WriteLine(c);
        Console.WriteLine("saves: " + Saves);
    }

    /// <summary>Blank art named after the prefab, as the editor's texture of it.</summary>
    static Texture2D Placeholder(GameObject prefab)
    {
        return new Texture2D(1, 1) { name = prefab.name };
    }
}
