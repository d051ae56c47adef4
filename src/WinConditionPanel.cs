using System;
using UnityEngine;

/// <summary>
/// The level's target in words; its button runs the close action.
/// </summary>
public class WinConditionPanel : MonoBehaviour {
  public UILabel text;
  public UIButton button;

  public void SetCurrentLevel(LevelConfig level) {
    text.text = level.GetShortTargetText();
  }

  public void SetCloseAction(Action close) {
    EventDelegate.Set(button.onClick, () => close());
  }

  /// <summary>
  /// Fades the text in.
  /// </summary>
  public void StartAnimation() {
    TweenAlpha.Begin(text.gameObject, 0.5f, 1f).from = 0f;
  }
}
