using System;
using UnityEngine;

namespace Rubberduck {
}

namespace RubyLogic {
}

public class GuiBasePrefabs : MonoBehaviour {
  public UIRoot uiRoot2D;
  public TextAnimation floatingTextRedPrefab;
  public TextAnimation floatingTextPrefab;
  public UIProgressBar smallProgressBarPrefab;
  internal UIProgressBar smallProgressBar;
  internal bool smallProgressBarShown;
  internal Texture2D screenshot;

  /// <summary>
  /// The pooled floating texts belonged to the last scene's prefabs.
  /// </summary>
  void Awake() {
    GuiBase.ResetFloatingTextList();
  }

  /// <summary>
  /// The popups are drawn by the main camera.
  /// </summary>
  public void ManualAwake() {
    GuiBase.GuiCamera = Camera.main;
  }

  public void UpdateLanguage() {
    if (GuiBase.onLanguageChange != null) {
      GuiBase.onLanguageChange();
    }
  }

  /// <summary>
  /// Nothing is drawn headless, so the capture is a blank texture of the screen's size.
  /// </summary>
  public void TakeScreenshot() {
    screenshot = new Texture2D(Screen.width, Screen.height);
  }
}
