using System;

public class LifePopup : IngamePopup {
  public static void ShowPopup(Action onClose) { throw new NotImplementedException(); }
}
