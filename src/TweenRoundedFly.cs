using System;
using UnityEngine;

public class TweenRoundedFly : TweenPosition {
  public static TweenRoundedFly Begin(GameObject go, float duration, Vector3 to, bool worldSpace) { throw new NotImplementedException(); }
}
