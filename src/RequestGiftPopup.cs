using System;
using System.Collections.Generic;

public class RequestGiftPopup : IngamePopup {
  public static void ShowPopup(GiftResponse gift, List<GiftResponse> currentGifts, Action onClose) { throw new NotImplementedException(); }
}
