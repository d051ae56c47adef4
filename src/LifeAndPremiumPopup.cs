using System;

public class LifeAndPremiumPopup : IngamePopup {
  public static bool PopupExists() { throw new NotImplementedException(); }
  public static void ShowPopup(Action onClose) { throw new NotImplementedException(); }
}
