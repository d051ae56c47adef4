using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class IngamePopup : MonoBehaviour
{
  protected internal static List<IngamePopup> popups = new List<IngamePopup>();

  public Action onClose;
  public UIButton CloseButton;

  public static bool PopupsShown() {
    return popups.Count > 0;
  }

  public void Close() { throw new NotImplementedException(); }
  public void StartAnimation() { throw new NotImplementedException(); }
  public void SetEscButton(UIButton button) { throw new NotImplementedException(); }
  public void SetAutoFocusButton(GameObject button) { throw new NotImplementedException(); }

  protected virtual void ManualAwake() { }
  protected virtual void ManualStart() { }
  protected virtual void ManualOnDestroy() { }
  protected virtual void AfterStartAnimation() { }
}
