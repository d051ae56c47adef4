using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small levels built in code. A row is cells split by spaces; a cell is a colour letter (R G Y V B) for
/// a normal candy of that colour, '?' for a random one, '.' for no candy or '#' for no cell, then 'j'
/// for jelly or 'J' for double jelly under it.
/// </summary>
public static class TestLevels
{
    public static LevelConfig Level(WinCondition win, int moves, params string[] rows)
    {
        GameObject go = new GameObject("TestLevel");
        go.SetActive(false);
        LevelConfig level = go.AddComponent<LevelConfig>();
        level.WinCondition = win;
        level.MoveLimit = moves;
        level.numberOfColours = 4;
        Section section = new Section { numberOfRows = rows.Length };
        foreach (string text in rows)
        {
            Row row = new Row { cells = new List<CellConfig>() };
            foreach (string cell in text.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
                row.cells.Add(Cell(cell));
            section.numberOfColumns = row.cells.Count;
            section.rows.Add(row);
        }
        level.sections.Add(section);
        return level;
    }

    static CellConfig Cell(string text)
    {
        CellConfig cell = new CellConfig { isAvalable = text[0] != '#' };
        cell.startItem = cell.isAvalable && text[0] != '.' ? ItemKind.Normal : ItemKind.None;
        foreach (ColorKind color in new[] { ColorKind.Green0, ColorKind.Red1, ColorKind.Yellow2, ColorKind.Violet3, ColorKind.Blue5 })
            if (color.ToString()[0] == text[0])
                cell.startColor = color;
        if (text.Length > 1)
            cell.cellKind = text[1] == 'J' ? CellKind.JellyDouble : CellKind.Jelly;
        return cell;
    }

    /// <summary>A dev run of the level from clean statics; its Awake has run, no frame yet.</summary>
    public static GameLogic Start(LevelConfig level, bool bot = false)
    {
        PlayerPrefs.DeleteAll();
        GlobalSetup.bot = bot;
        PintHelper.WasHacked = false;
        Chain.chain.Clear();
        SceneBuilder.StartDev(level);
        return The.gameLogic;
    }

    public static List<string> Errors()
    {
        return Engine.Log.FindAll(l => l.StartsWith("Error:"));
    }
}
