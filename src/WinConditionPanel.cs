using System;
using UnityEngine;

public class WinConditionPanel : MonoBehaviour {
  public void SetCurrentLevel(LevelConfig level) { throw new NotImplementedException(); }
  public void SetCloseAction(Action close) { throw new NotImplementedException(); }
  public void StartAnimation() { throw new NotImplementedException(); }
}
