using System;

/// <summary>
/// Shows the lives and offers the missing ones for rubies, LifeToRubyRatio each. With too few
/// rubies the ruby shop opens instead.
/// </summary>
public class LifePopup : ConfirmPopup
{
    public static void ShowPopup(Action onClose)
    {
        Show(typeof(LifePopup), onClose);
    }

    protected static void Show(Type type, Action onClose)
    {
        int lives = Wealth.Get(WealthType.LIVES);
        int missing = RubySetup.MaxLives - lives;
        int price = missing * RubySetup.LifeToRubyRatio;
        Action refill = () =>
        {
            if (Wealth.Consume(WealthType.RUBIES, price, TransactionType.PurchaseLives))
                Wealth.Add(WealthType.LIVES, missing, TransactionType.PurchaseLives);
            else
                BuyScreenNew.ShowPopup();
        };
        ShowConfirm(type, string.Format(Localization.Get("LivesLeft"), lives, RubySetup.MaxLives),
                    string.Format(Localization.Get("RefillLives"), price), refill + onClose, onClose);
    }
}
