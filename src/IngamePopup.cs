using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class IngamePopup : MonoBehaviour
{
  protected internal static List<IngamePopup> popups = new List<IngamePopup>();

  public Action onClose;
  public UIButton CloseButton;

  UIButton escButton;
  GameObject autoFocusButton;
  bool closed;

  public static bool PopupsShown() {
    return popups.Count > 0;
  }

  void Awake() {
    popups.Add(this);
    if (CloseButton != null) {
      EventDelegate.Set(CloseButton.onClick, Close);
    }
    ManualAwake();
  }

  void Start() {
    ManualStart();
  }

  void Update() {
    if (escButton != null && Input.GetKeyDown(KeyCode.Escape)) {
      escButton.SendMessage("OnClick");
    }
    if (autoFocusButton != null && Input.GetKeyDown(KeyCode.Return)) {
      autoFocusButton.SendMessage("OnClick");
    }
  }

  void OnDestroy() {
    popups.Remove(this);
    ManualOnDestroy();
  }

  /// <summary>
  /// Only the first call counts, and none after the popup is gone. onClose runs, the popup is
  /// destroyed, and the next queued popup opens once no popup is left open.
  /// </summary>
  public void Close() {
    if (closed || this == null) {
      return;
    }
    closed = true;
    popups.Remove(this);
    if (onClose != null) {
      onClose();
    }
    Destroy(gameObject);
    if (!PopupsShown()) {
      GuiBase.RunPopupQueue();
    }
  }

  /// <summary>
  /// Slides the popup up into place, then calls AfterStartAnimation.
  /// </summary>
  public void StartAnimation() {
    if (closed) {
      return;
    }
    Vector3 position = transform.localPosition;
    TweenPosition tween = TweenPosition.Begin(gameObject, 0.3f, position);
    tween.from = position - new Vector3(0, 100);
    tween.method = UITweener.Method.EaseOut;
    EventDelegate.Set(tween.onFinished, AfterStartAnimation);
  }

  /// <summary>
  /// The Escape key presses this button.
  /// </summary>
  public void SetEscButton(UIButton button) {
    escButton = button;
  }

  /// <summary>
  /// The focused button, which the Return key presses.
  /// </summary>
  public void SetAutoFocusButton(GameObject button) {
    autoFocusButton = button;
  }

  /// <summary>
  /// Opens the popup of that type with a header and an action button, as ConfirmPopup does (the
  /// action runs only from that button, onClose on any other close). Without its prefab a plain
  /// ConfirmPopup shows the same and null is returned.
  /// </summary>
  protected static ConfirmPopup ShowConfirm(Type type, string header, string buttonText, Action action, Action onClose) {
    IngamePopup prefab = PrefabLibrary.GetPopup(type, false);
    if (prefab == null) {
      ConfirmPopup.ShowPopup(header, buttonText, action, onClose);
      return null;
    }
    ConfirmPopup popup = NGUITools.AddChild(GuiBase.GetPopupParent(), prefab.gameObject).GetComponent<ConfirmPopup>();
    popup.Init(header, onClose, buttonText, action);
    popup.StartAnimation();
    return popup;
  }

  protected virtual void ManualAwake() { }
  protected virtual void ManualStart() { }
  protected virtual void ManualOnDestroy() { }
  protected virtual void AfterStartAnimation() { }
}
