using System;

/// <summary>
/// Offers a booster the player owns. With cast, the button casts it; onClose runs on every close.
/// showCount and showPrice add the owned count and the ruby price to the text.
/// </summary>
public class SpellPopup : ConfirmPopup
{
    public static void ShowPopup(SpellKind spell, Action onClose, bool showCount, bool showPrice, bool cast)
    {
        string header = string.Format(Localization.Get("UseSpell"), Localization.Get("Spell" + spell));
        if (showCount)
            header += " x" + GlobalLogic.GetBoosterCount(spell);
        if (showPrice)
            header += " " + RubySetup.GetBoosterPrice(spell) + " [ruby]";
        Action use = () => The.gameLogic.CastBooster(spell);
        ConfirmPopup popup = ShowConfirm(typeof(SpellPopup), header, Localization.Get("Use"), cast ? use + onClose : null, onClose);
        // A bot takes no offer: the popup closes itself, as the briefing and lost-life popups do.
        if (popup != null && GlobalSetup.bot)
            UIUtils.SetTimeout(popup.Close, 800, "SpellPopupAutoClose");
    }
}
