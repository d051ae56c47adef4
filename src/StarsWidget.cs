using System;
using UnityEngine;

public class StarsWidget : MonoBehaviour {
  public void SetLevelConfig(LevelConfig level, int score) { throw new NotImplementedException(); }
}
