/*
 * Shows a confirm popup with a header, a close button and an optional second button. If the prefab
 * exists it is added under the popup parent; if not, the same arguments go to ConfirmPopup. Init
 * must run before StartAnimation. It routes the base close callback to the first action and hides
 * the second button when that button has no text or no action. Clicking the second button clears
 * the first action before closing, so only the second action runs.
 */
using System;
using UnityEngine;

public class BigConfirmPopup : IngamePopup
{
    public UILabel Header;
    public UIButton ConfirmButton;
    public UILabel ConfirmLabel;

    public static void ShowPopup(string headerText, Action onClose = null)
    {
        // Empty second-button text makes Init hide the confirm button, leaving only the header and
        // the close button, whose callback becomes onClose.
        ShowPopup(headerText, string.Empty, null, onClose);
    }

    public static bool PopupExists()
    {
        if (PrefabLibrary.GetPopup(typeof(BigConfirmPopup), false) != null)
        {
            return true;
        }

        return false;
    }

    public static void ShowPopup(string headerText, string secondButtonText, Action secondButtonAction, Action firstButtonAction=null)
    {
        if (PopupExists())
        {
            var o = PrefabLibrary.GetPopup(typeof (BigConfirmPopup), true);
            var popup = NGUITools.AddChild(GuiBase.GetPopupParent(), o.gameObject).GetComponent<BigConfirmPopup>();

            popup.Init(headerText, firstButtonAction, secondButtonText, secondButtonAction);
            popup.StartAnimation();
        }
        else
        {
            Debug.LogError("No popup bigconfirmpopup found!");
            // The fallback popup gets the same arguments in the same order, so callers see the
            // same button behaviour, only in a different prefab.
            ConfirmPopup.ShowPopup(headerText, secondButtonText, secondButtonAction, firstButtonAction);
        }

    }

    internal Action firstButtonAction;
    internal Action secondButtonAction;

    void CloseConfirmPopup()
    {
        if (firstButtonAction != null) firstButtonAction();
    }

    internal void Init(string headerText, Action onCloseAction, string secondButtonText, Action secondButtonAction)
    {
        // The base onClose is replaced, so the caller's close callback reaches the popup only as
        // firstButtonAction.
        this.onClose = this.CloseConfirmPopup;
        this.Header.text = headerText;
        this.ConfirmLabel.text = secondButtonText;
        this.firstButtonAction = onCloseAction;
        this.secondButtonAction = secondButtonAction;

        if (string.IsNullOrEmpty(secondButtonText) || secondButtonAction == null)
        {
            NGUITools.SetActive(this.ConfirmButton.gameObject, false);
            // Centers the lone close button horizontally and keeps its vertical position.
            this.CloseButton.transform.localPosition = new Vector2(0,this.CloseButton.transform.localPosition.y);

        }
    }

    protected override void ManualStart()
    {
        UIEventListener.Get(ConfirmButton.gameObject).onClick = (a =>
        {
            // Cleared before Close so CloseConfirmPopup, which Init installs as onClose, has no
            // first action to run during this close; the second action runs after the popup is
            // closed.
            firstButtonAction = null;
            Close();
            if (secondButtonAction != null) secondButtonAction();
        });
    }
}
