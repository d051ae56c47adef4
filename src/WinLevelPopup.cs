using System;

public class WinLevelPopup : IngamePopup
{
	public static void ShowPopup(Action onClose) { throw new NotImplementedException(); }
}
