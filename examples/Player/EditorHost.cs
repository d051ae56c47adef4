// The start's editor mode: draws EditorGui every GUI pass, prints the controls and feeds input.
using System;
using UnityEngine;

public static class EditorHost
{
    public static int Run(string levelFile)
    {
        throw new NotImplementedException();
    }
}
