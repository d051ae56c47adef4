using System;

public class VipPopup : IngamePopup {
  public static void ShowPopup(Action onClose) { throw new NotImplementedException(); }
}
