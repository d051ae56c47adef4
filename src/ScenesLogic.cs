using System;

public static class ScenesLogic
{
	public static void Replay() { throw new NotImplementedException(); }
	public static void QuitGame() { throw new NotImplementedException(); }
	public static void LoadMenu() { throw new NotImplementedException(); }
	public static void LoadNextUnlockedLevel() { throw new NotImplementedException(); }
	public static void LoadIncompletedLevel() { throw new NotImplementedException(); }
}
