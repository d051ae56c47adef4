using System;
using System.Collections.Generic;

/// <summary>
/// Lives sent by friends: accepting takes every gift of this type in currentGifts, a life each.
/// </summary>
public class ReceivedGiftPopup : ConfirmPopup
{
    public static void ShowPopup(GiftResponse gift, List<GiftResponse> currentGifts, Action onClose)
    {
        List<GiftResponse> gifts = currentGifts.FindAll(g => g.type == gift.type && g != gift);
        gifts.Add(gift);
        Action accept = () =>
        {
            Wealth.Add(WealthType.LIVES, gifts.Count, TransactionType.LifeGift);
            currentGifts.RemoveAll(gifts.Contains);
        };
        ShowConfirm(typeof(ReceivedGiftPopup), string.Format(Localization.Get("ReceivedGift"), gifts.Count),
                    Localization.Get("Accept"), accept + onClose, onClose);
    }
}
