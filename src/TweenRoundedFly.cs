using System;
using UnityEngine;

/// <summary>
/// Moves from `from` to `to` along an arc that bends to the left of the flight.
/// </summary>
public class TweenRoundedFly : TweenPosition {
  /// <summary>
  /// The arc's height as a share of the flight's length.
  /// </summary>
  public float roundness = 0.3f;

  protected override void OnUpdate(float factor, bool isFinished) {
    Vector3 v = from + (to - from) * factor + new Vector3(from.y - to.y, to.x - from.x) * (roundness * Mathf.Sin(Mathf.PI * factor));
    if (worldSpace) {
      transform.position = v;
    } else {
      transform.localPosition = v;
    }
  }

  public static TweenRoundedFly Begin(GameObject go, float duration, Vector3 to, bool worldSpace) {
    TweenRoundedFly comp = Begin<TweenRoundedFly>(go, duration);
    comp.worldSpace = worldSpace;
    comp.from = worldSpace ? comp.transform.position : comp.transform.localPosition;
    comp.to = to;
    return comp;
  }
}
