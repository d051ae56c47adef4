/*
 * Shows the game-completed popup with the given close callback. If no prefab is found, it instead
 * shows a ConfirmPopup with the localized header and description separated by a blank line, using
 * the same callback.
 */
using System;
using UnityEngine;

public class CompletedGamePopup : IngamePopup
{
    public static void ShowPopup(Action onClose=null)
    {
        var o = PrefabLibrary.GetPopup(typeof(CompletedGamePopup), true);
        if (o != null)
        {
            var popup = NGUITools.AddChild(GuiBase.GetPopupParent(), o.gameObject).GetComponent<CompletedGamePopup>();
            popup.onClose = onClose;
            popup.StartAnimation();
        }
        else
        {
            ConfirmPopup.ShowPopup(Localization.Get("GameCompletedHeader") + "\n\n" + Localization.Get("GameCompletedDescr"), onClose);
        }
    }
}
