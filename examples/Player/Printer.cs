// The start's printer: the board, the HUD, the open popups and the log after each command.
using System;
using UnityEngine;

public static partial class Printer
{
    public static void Print()
    {
        throw new NotImplementedException();
    }

    /// <summary>Presses the open popup's button held in the public field of that name.</summary>
    public static void Click(string field)
    {
        throw new NotImplementedException();
    }
}
