using System;

public class TutorialPopup : IngamePopup
{
	public static void ShowPopup(Action onDone) { throw new NotImplementedException(); }
}
