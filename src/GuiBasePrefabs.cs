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

  public void ManualAwake() { throw new NotImplementedException(); }
  public void UpdateLanguage() { throw new NotImplementedException(); }
  public void TakeScreenshot() { throw new NotImplementedException(); }
}
