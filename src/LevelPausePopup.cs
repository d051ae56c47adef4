/*
 * Closes every open popup in the shared popups list that is a LevelPausePopup.
 */
using System;

public class LevelPausePopup : IngamePopup
{
    public static void CloseInstance()
    {
        foreach (IngamePopup popup in popups.FindAll(p => p is LevelPausePopup))
            popup.Close();
    }
}
