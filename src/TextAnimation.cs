using System;
using UnityEngine;

/// <summary>
/// A text that floats up (or, when big, grows in place) and fades out over animDuration, then
/// goes and calls onFinished.
/// </summary>
public class TextAnimation : MonoBehaviour {
  public float animDuration = 1f;
  public Action onFinished;
  public UILabel label;
  /// <summary>
  /// By (int)ColorKind.
  /// </summary>
  public Color[] colors = { Color.white, Color.green, Color.red, Color.yellow, new Color(0.6f, 0.3f, 0.9f), Color.blue };

  float elapsed = -1;
  bool big;
  Vector3 start;

  public void StartAnimation(bool big) {
    this.big = big;
    elapsed = 0;
    start = transform.localPosition;
    NGUITools.SetActive(gameObject, true);
  }

  public void SetText(string text, bool visible) {
    label.text = text;
    label.alpha = visible ? 1 : 0;
  }

  public void SetPosition(Vector3 position) {
    transform.localPosition = GuiBase.GetUIPositionFromCameraWorldPosition(position);
  }

  public void SetColor(int color) {
    label.color = colors[color];
  }

  /// <summary>
  /// Stops a running animation without finishing it, so the text can be used again.
  /// </summary>
  public void Reset() {
    elapsed = -1;
    onFinished = null;
  }

  /// <summary>
  /// A text destroyed while it plays, as on a scene load, still reports its end.
  /// </summary>
  void OnDestroy() {
    if (elapsed >= 0 && onFinished != null) {
      onFinished();
    }
  }

  void Update() {
    if (elapsed < 0) {
      return;
    }
    elapsed += Time.deltaTime;
    float f = Mathf.Clamp01(elapsed / animDuration);
    label.alpha = 1 - f * f;
    if (big) {
      transform.localScale = Vector3.one * (1 + f / 2);
    } else {
      transform.localPosition = start + new Vector3(0, 60 * f);
    }
    if (f >= 1) {
      Action finished = onFinished;
      Reset();
      // The big text is made for one use; the small ones stay in GuiBase's pool.
      if (big) {
        Destroy(gameObject);
      } else {
        NGUITools.SetActive(gameObject, false);
      }
      if (finished != null) {
        finished();
      }
    }
  }
}
