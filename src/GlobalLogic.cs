using System;

public static class GlobalLogic
{
	public static void ClearTempBoosters() { throw new NotImplementedException(); }
	public static int GetLimitUsingDynamicDifficulty(LevelConfig level, int limit) { throw new NotImplementedException(); }
	public static int GetBoosterCount(SpellKind spell) { throw new NotImplementedException(); }
	public static void Cheats() { throw new NotImplementedException(); }
	public static void ApplyReward(LevelConfig level, bool isFirstComplete) { throw new NotImplementedException(); }
	public static bool CanCastNow(SpellKind spell) { throw new NotImplementedException(); }
	public static void UpdateTimesFailed() { throw new NotImplementedException(); }
	public static void AddBoosterCount(SpellKind spell, int count) { throw new NotImplementedException(); }
	public static void AddTempBooster(SpellKind spell, int count) { throw new NotImplementedException(); }
}
