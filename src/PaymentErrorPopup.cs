using System;

public class PaymentErrorPopup : IngamePopup {
  public static void ShowPopup(Action onClose) { throw new NotImplementedException(); }
}
