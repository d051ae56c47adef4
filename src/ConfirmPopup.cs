/*
 * Basic confirm popup, also used as the fallback by other popups. ShowPopup always adds the prefab
 * under the popup parent. Init routes the base close callback to the first action and hides the
 * second button, centering close, when that button's text or action is missing. Clicking the
 * second button clears the first action, closes, then runs the second action.
 */
using System;
using UnityEngine;

public class ConfirmPopup : IngamePopup
{
    public UILabel Header;
    public UIButton ConfirmButton;
    public UILabel ConfirmLabel;

    public static void ShowPopup(string headerText, Action onClose = null)
    {
        // Empty second-button text hides the confirm button, so only close remains and it runs
        // onClose.
        ShowPopup(headerText, string.Empty, null, onClose);
    }

    public static void ShowPopup(string headerText, string secondButtonText, Action secondButtonAction, Action firstButtonAction=null)
    {
        var o = PrefabLibrary.GetPopup(typeof(ConfirmPopup), true);
        var popup = NGUITools.AddChild(GuiBase.GetPopupParent(), o.gameObject).GetComponent<ConfirmPopup>();

        popup.Init(headerText, firstButtonAction, secondButtonText, secondButtonAction);
        popup.StartAnimation();

    }
    

    internal Action firstButtonAction;
    internal Action secondButtonAction;

    void CloseConfirmPopup()
    {
        if (firstButtonAction != null) firstButtonAction();
    }

    internal void Init(string headerText, Action onCloseAction, string secondButtonText, Action secondButtonAction)
    {
        // Replaces any onClose, so the caller's close callback arrives through firstButtonAction.
        this.onClose = this.CloseConfirmPopup;
        this.Header.text = headerText;
        this.ConfirmLabel.text = secondButtonText;
        this.firstButtonAction = onCloseAction;
        this.secondButtonAction = secondButtonAction;

        if (string.IsNullOrEmpty(secondButtonText) || secondButtonAction == null)
        {
            NGUITools.SetActive(this.ConfirmButton.gameObject, false);
            this.CloseButton.transform.localPosition = new Vector2(0,this.CloseButton.transform.localPosition.y);
        }
    }

    protected override void ManualStart()
    {
        UIEventListener.Get(ConfirmButton.gameObject).onClick = (a =>
        {
            // Cleared first so that closing through this button does not also run the close
            // callback via CloseConfirmPopup.
            firstButtonAction = null;
            Close();
            if (secondButtonAction != null) secondButtonAction();
        });
    }
}
