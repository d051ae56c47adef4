using System;

/// <summary>
/// Offers to remove the ads.
/// </summary>
public class NoAdsPopup : ConfirmPopup
{
    public static void ShowPopup(Action onClose)
    {
        Action buy = () => Payments.Purchase(PurchaseKind.no_ads);
        ShowConfirm(typeof(NoAdsPopup), Localization.Get("NoAdsOffer"), Localization.Get("BuyNoAds"), buy + onClose, onClose);
    }
}
