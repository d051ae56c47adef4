// The start's printer: the board, the HUD, the open popups and the sounds after each command (Debug lines
// reach the console as they are written).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static partial class Printer
{
    /// <summary>
    /// How many of Engine.PlayedClips have been printed already; Print shows only the clips after
    /// that index, then moves it to the list's end, so each clip is printed once.
    /// </summary>
    static int soundsPrinted;
    /// <summary>
    /// Floating texts gathered by WatchTexts over the frames since the last Print, which prints and
    /// then clears them.
    /// </summary>
    static List<string> texts = new List<string>();
    /// <summary>
    /// Each TextAnimation seen in the last watched frame, mapped to the text it showed then.
    /// </summary>
    static Dictionary<TextAnimation, string> textsShown = new Dictionary<TextAnimation, string>();

    /// <summary>Notes each floating text (a big text or a score) that came on screen in the frame just run.</summary>
    public static void WatchTexts()
    {
        // A fresh map replaces textsShown each call, so animations that have left the scene drop
        // out, and one that comes back is noted again.
        Dictionary<TextAnimation, string> now = new Dictionary<TextAnimation, string>();
        foreach (TextAnimation t in UnityEngine.Object.FindObjectsOfType(typeof(TextAnimation)))
        {
            string old;
            // A text counts as new when its animation wasn't on screen last frame or its label has
            // changed since: a label going from "50" to "100" adds "100".
            if (!textsShown.TryGetValue(t, out old) || old != t.label.text)
                texts.Add(t.label.text);
            now[t] = t.label.text;
        }
        textsShown = now;
    }

    public static void Print()
    {
        GameLogic logic = The.gameLogic;
        // The board, gates, HUD and boosters print only while a level with cells is loaded; the
        // map buttons, popups, texts and sounds below print in any scene.
        if (logic != null && logic.cells != null)
        {
            Console.WriteLine("Board (candy: G R Y V B colour, else its kind's capitals or first two letters and colour, as Ba balloon, SO static obstacle, LL laser left, G1CD gold double creme, QuR quad, . empty; cell: j jelly, J double, t/T toy jelly, @ cage, + collector, * hint, # none, : passable, ~ flooded):");
            for (int y = 0; y < The.section.numberOfRows; y++)
            {
                StringBuilder line = new StringBuilder();
                for (int x = 0; x < The.section.numberOfColumns; x++)
                    line.Append((CellText(logic.GetCell(x, y)) + (logic.waterFlow.IsFlooded(x, y) ? "~" : "")).PadRight(5));
                Console.WriteLine(line.ToString().TrimEnd());
            }
            StringBuilder gates = new StringBuilder("Gates:");
            foreach (Gate gate in The.section.gate)
            {
                int x, y;
                gate.GetShiftedCoords(The.section.numberOfColumns, The.section.numberOfRows, out x, out y);
                // A gate leading to a later section is an exit; it shows as locked while gateLock
                // holds any entry.
                bool output = gate.section > logic.currentSectionIndex;
                gates.Append(" " + (output ? "out " : "in ") + gate.side + " " + gate.coord + (output && logic.gateLock.Count > 0 ? " locked" : "") + (logic.waterFlow.IsFlooded(x, y) ? " ~" : "") + ",");
            }
            if (The.section.gate.Count > 0)
                Console.WriteLine(gates.ToString().TrimEnd(','));
            GameGuiJelly hud = GameGuiJelly.instance;
            Console.WriteLine("Score " + hud.scoreLabel.text + "  Moves left " + Dash(hud.movesLabel.text) + "  Time left " + Dash(hud.timeLabel.text) + "  Target " + hud.targetLabel.text + "  [ExitButton]");
            StringBuilder boosters = new StringBuilder("Boosters:");
            foreach (BoosterButton b in UnityEngine.Object.FindObjectsOfType(typeof(BoosterButton)))
                boosters.Append(" " + b.spell + " " + b.countLabel.text + (b.armed ? " armed" : "") + (b.progress.value > 0 ? " " + Mathf.RoundToInt(b.progress.value * 100) + "%" : "") + ",");
            Console.WriteLine(boosters.ToString().TrimEnd(','));
        }
        PrintWorldMap();
        PrintPopups();
        if (texts.Count > 0)
            Console.WriteLine("Texts: " + string.Join(", ", texts));
        texts.Clear();
        if (Engine.PlayedClips.Count > soundsPrinted)
            Console.WriteLine(string.Join(", ", Engine.PlayedClips.GetRange(soundsPrinted, Engine.PlayedClips.Count - soundsPrinted)));
        soundsPrinted = Engine.PlayedClips.Count;
    }

    static string Dash(string text)
    {
        return text == "" ? "-" : text;
    }

    static string CellText(Cell cell)
    {
        // A cell that isn't available prints only ":" or "#", with no candy or marks.
        if (!cell.cellConfig.isAvalable)
            return cell.cellConfig.isPassable ? ":" : "#";
        CandyObject candy = cell.candy;
        // The capitals keep the kind name's upper-case letters and digits: "Gold1CremeDouble"
        // gives "G1CD", while "Balloon" gives just "B", so it falls back to the first two letters,
        // "Ba".
        string name = candy == null ? "" : candy.GetKind().ToString(), capitals = string.Concat(name.Where(c => char.IsUpper(c) || char.IsDigit(c)));
        string text = candy == null ? "." : candy.GetKind() == ItemKind.Normal ? candy.GetColor().ToString().Substring(0, 1)
            : (capitals.Length > 1 ? capitals : name.Substring(0, 2)) + (candy.GetColor() == ColorKind.Random ? "" : candy.GetColor().ToString().Substring(0, 1));
        if (cell.content != null && cell.content.GetCellKind() != CellKind.Normal)
        {
            string kind = cell.content.GetCellKind().ToString();
            // Toy kinds give "t", other jelly kinds "j", the rest their first letter; a name
            // ending in "Double" or "2" upper-cases it, so JellyToy2 gives "T".
            string code = kind.Contains("Toy") ? "t" : kind.Contains("Jelly") ? "j" : kind.Substring(0, 1).ToLower();
            text += kind.EndsWith("Double") || kind.EndsWith("2") ? code.ToUpper() : code;
        }
        // The marks follow in a fixed order: cage, collector, then hint.
        return text + (candy != null && candy.cage != null ? "@" : "") + (cell.cellConfig.collector ? "+" : "") + (candy != null && candy.hinted ? "*" : "");
    }
}
