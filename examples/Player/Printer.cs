// The start's printer: the board, the HUD, the open popups and the sounds after each command (Debug lines
// reach the console as they are written).
using System;
using System.Text;
using UnityEngine;

public static partial class Printer
{
    static int soundsPrinted;

    public static void Print()
    {
        GameLogic logic = The.gameLogic;
        if (logic != null && logic.cells != null)
        {
            Console.WriteLine("Board (candy: G R Y V B colour, Ba balloon, . empty; cell: j jelly, J double, t/T toy jelly, * hint, # none):");
            for (int y = 0; y < The.section.numberOfRows; y++)
            {
                StringBuilder line = new StringBuilder();
                for (int x = 0; x < The.section.numberOfColumns; x++)
                    line.Append(CellText(logic.GetCell(x, y)).PadRight(5));
                Console.WriteLine(line.ToString().TrimEnd());
            }
            GameGuiJelly hud = GameGuiJelly.instance;
            Console.WriteLine("Score " + hud.scoreLabel.text + "  Moves left " + Dash(hud.movesLabel.text) + "  Time left " + Dash(hud.timeLabel.text) + "  Target " + hud.targetLabel.text);
            StringBuilder boosters = new StringBuilder("Boosters:");
            foreach (BoosterButton b in UnityEngine.Object.FindObjectsOfType(typeof(BoosterButton)))
                boosters.Append(" " + b.spell + " " + b.countLabel.text + (b.armed ? " armed" : "") + (b.progress.value > 0 ? " " + Mathf.RoundToInt(b.progress.value * 100) + "%" : "") + ",");
            Console.WriteLine(boosters.ToString().TrimEnd(','));
        }
        PrintWorldMap();
        PrintPopups();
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
        if (!cell.cellConfig.isAvalable)
            return "#";
        CandyObject candy = cell.candy;
        string text = candy == null ? "." : candy.GetKind() == ItemKind.Normal ? candy.GetColor().ToString().Substring(0, 1)
            : candy.GetKind().ToString().Substring(0, 2) + (candy.GetColor() == ColorKind.Random ? "" : candy.GetColor().ToString().Substring(0, 1));
        if (cell.content != null && cell.content.GetCellKind() != CellKind.Normal)
        {
            string kind = cell.content.GetCellKind().ToString();
            string code = kind.Contains("Toy") ? "t" : kind.Contains("Jelly") ? "j" : kind.Substring(0, 1).ToLower();
            text += kind.EndsWith("Double") || kind.EndsWith("2") ? code.ToUpper() : code;
        }
        return text + (candy != null && candy.hinted ? "*" : "");
    }
}
