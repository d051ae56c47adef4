using System;

public class DifficultySelectorPopup : IngamePopup {
  public static bool ShowPopup(LevelConfig level, Action quitAction) { throw new NotImplementedException(); }
}
