using System;

public class LevelPausePopup : IngamePopup
{
	public static void CloseInstance() { throw new NotImplementedException(); }
}
