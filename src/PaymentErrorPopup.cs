/*
 * Shows the localized PaymentError text with no confirm label and no action.
 */
using System;

public class PaymentErrorPopup : ConfirmPopup
{
    public static void ShowPopup(Action onClose)
    {
        ShowConfirm(typeof(PaymentErrorPopup), Localization.Get("PaymentError"), null, null, onClose);
    }
}
