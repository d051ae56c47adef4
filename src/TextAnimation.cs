using System;
using UnityEngine;

public class TextAnimation : MonoBehaviour {
  public float animDuration = 1f;
  public Action onFinished;

  public void StartAnimation(bool big) { throw new NotImplementedException(); }
  public void SetText(string text, bool visible) { throw new NotImplementedException(); }
  public void SetPosition(Vector3 position) { throw new NotImplementedException(); }
  public void SetColor(int color) { throw new NotImplementedException(); }
  public void Reset() { throw new NotImplementedException(); }
}
