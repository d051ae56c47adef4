using System;

/// <summary>
/// Offers to play the level; closing it runs quitAction. Without its prefab the level starts at
/// once and false is returned.
/// </summary>
public class DifficultySelectorPopup : ConfirmPopup
{
    public static bool ShowPopup(LevelConfig level, Action quitAction)
    {
        Action play = () => ScenesLogic.LoadCampaignLevel(level);
        if (PrefabLibrary.GetPopup(typeof(DifficultySelectorPopup), false) == null)
        {
            play();
            return false;
        }
        GuiBase.DifficultySelectorPopup = (DifficultySelectorPopup)ShowConfirm(typeof(DifficultySelectorPopup),
            string.Format(Localization.Get("LevelName"), level.IndexTotal) + "\n" + level.GetShortTargetText(), Localization.Get("Play"), play, quitAction);
        return true;
    }
}
