using System;

public class NoAdsPopup : IngamePopup {
  public static void ShowPopup(Action onClose) { throw new NotImplementedException(); }
}
