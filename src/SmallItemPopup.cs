/*
 * Shows a small popup with an item sprite and a caption, running onClose when one is set.
 */
using System;

using UnityEngine;

public class SmallItemPopup : IngamePopup
{
    #region Vars
    public UILabel PopupName;
    public UISprite PopupItem;
    #endregion
   
    public void SetItem(string spriteName, string text)
    {
        PopupItem.spriteName = spriteName;
        PopupName.text = text;
    }

    public static void ShowPopup (string spriteName, string text, System.Action onClose = null)
    {
        IngamePopup popup = PrefabLibrary.GetPopup(typeof(SmallItemPopup));
        if (popup!=null)
        {
            SmallItemPopup instance = NGUITools.AddChild (GuiBase.GetPopupParent (),
                                                          popup.gameObject).GetComponent<SmallItemPopup> ();

            instance.SetItem(spriteName, text);
            instance.onClose = onClose;
            instance.StartAnimation ();
        }
        else
        {
            // Without the prefab, the text is shown in a ConfirmPopup instead, and onClose is not
            // passed on.
            Debug.LogError("SmallItemPopup not found! Showing simple popup!");
            ConfirmPopup.ShowPopup (text);
        }
    }
}
