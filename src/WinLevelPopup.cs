using System;

/// <summary>
/// The level's score and stars; onClose runs when it closes.
/// </summary>
public class WinLevelPopup : ConfirmPopup
{
    public StarsWidget starsWidget;

    public static void ShowPopup(Action onClose)
    {
        int score = The.gameLogic.score;
        WinLevelPopup popup = (WinLevelPopup)ShowConfirm(typeof(WinLevelPopup),
            string.Format(Localization.Get("LevelWon"), The.level.IndexTotal, score, StarsWidget.GetStars(The.level, score)), null, null, onClose);
        if (popup != null)
            popup.starsWidget.SetLevelConfig(The.level, score);
    }
}
