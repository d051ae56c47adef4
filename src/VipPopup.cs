/*
 * Shows the premium-account offer in a confirm popup whose buy button starts the premium purchase.
 */
using System;

/// <summary>
/// Offers the premium account.
/// </summary>
public class VipPopup : ConfirmPopup
{
    public static void ShowPopup(Action onClose)
    {
        Action buy = () => Payments.Purchase(PurchaseKind.premium_account);
        // The combined delegate runs buy and then onClose; with onClose null it is buy alone.
        ShowConfirm(typeof(VipPopup), Localization.Get("VipOffer"), Localization.Get("BuyVip"), buy + onClose, onClose);
    }
}
