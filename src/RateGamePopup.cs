using System;

/// <summary>
/// Asks the player to rate the game; rating is reported to the analytics.
/// </summary>
public class RateGamePopup : ConfirmPopup
{
    public static void ShowPopup(Action onClose)
    {
        Action rate = () => ZenmerexHelper.SendEventHit("Game", "Rate", "RateGamePopup", 1);
        ShowConfirm(typeof(RateGamePopup), Localization.Get("RateGameText"), Localization.Get("RateGame"), rate + onClose, onClose);
    }
}
