using System;

/// <summary>
/// Offers RubySetup's pack of a booster for rubies; with too few rubies nothing is bought. With
/// cast the bought booster is cast at once. onFinish runs on every close.
/// </summary>
public class BuySpellPopup : ConfirmPopup
{
    public static void ShowPopup(SpellKind spell, bool cast, Action onFinish)
    {
        int price = RubySetup.GetBoosterPrice(spell);
        int count = RubySetup.GetBoosterCount(spell);
        Action buy = () =>
        {
            if (Wealth.Consume(WealthType.RUBIES, price, TransactionType.ConvertRubies))
            {
                GlobalLogic.AddBoosterCount(spell, count);
                if (cast)
                    The.gameLogic.CastBooster(spell);
            }
        };
        ConfirmPopup popup = ShowConfirm(typeof(BuySpellPopup), string.Format(Localization.Get("BuySpell"), count, Localization.Get("Spell" + spell)),
                    string.Format(Localization.Get("BuyFor"), price), buy + onFinish, onFinish);
        if (popup != null && GlobalSetup.bot)
            UIUtils.SetTimeout(popup.Close, 800, "BuySpellPopupAutoClose");
    }
}
