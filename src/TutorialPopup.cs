using System;

/// <summary>
/// How to play; onDone runs when it closes.
/// </summary>
public class TutorialPopup : ConfirmPopup
{
    public static void ShowPopup(Action onDone)
    {
        ShowConfirm(typeof(TutorialPopup), Localization.Get("TutorialText"), null, null, onDone);
    }
}
