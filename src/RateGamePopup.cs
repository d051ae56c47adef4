using System;

public class RateGamePopup : IngamePopup {
  public static void ShowPopup(Action onClose) { throw new NotImplementedException(); }
}
