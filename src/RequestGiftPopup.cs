using System;
using System.Collections.Generic;

/// <summary>
/// Friends asking for a life: sending answers every request of this type in currentGifts; the
/// gift's data names the friend.
/// </summary>
public class RequestGiftPopup : ConfirmPopup
{
    public static void ShowPopup(GiftResponse gift, List<GiftResponse> currentGifts, Action onClose)
    {
        List<GiftResponse> gifts = currentGifts.FindAll(g => g.type == gift.type && g != gift);
        gifts.Add(gift);
        Action send = () =>
        {
            foreach (GiftResponse request in gifts)
                Friends.SendLife(request.data);
            currentGifts.RemoveAll(gifts.Contains);
        };
        ShowConfirm(typeof(RequestGiftPopup), string.Format(Localization.Get("RequestGift"), gifts.Count),
                    Localization.Get("SendLives"), send + onClose, onClose);
    }
}
