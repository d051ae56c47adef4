/*
 * Shows this popup through LifePopup's Show, with its own type. ManualStart keeps the base setup
 * and adds a VIP handler, which closes the popup before starting the premium purchase.
 */
using System;

/// <summary>
/// LifePopup with a second button that buys the premium account.
/// </summary>
public class LifeAndPremiumPopup : LifePopup
{
    public UIButton VipButton;

    public static bool PopupExists()
    {
        // Passing false skips the missing-prefab error log, so this works as a quiet existence
        // check.
        return PrefabLibrary.GetPopup(typeof(LifeAndPremiumPopup), false) != null;
    }

    public static new void ShowPopup(Action onClose)
    {
        Show(typeof(LifeAndPremiumPopup), onClose);
    }

    protected override void ManualStart()
    {
        base.ManualStart();
        UIEventListener.Get(VipButton.gameObject).onClick = a =>
        {
            Close();
            Payments.Purchase(PurchaseKind.premium_account);
        };
    }
}
