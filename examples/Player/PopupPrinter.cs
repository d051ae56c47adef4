// The start's popup printer: the open popups with their labels and buttons, and a press of a button.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Printer
{
    /// <summary>Each open popup, its shown labels ("field=text") and its shown buttons.</summary>
    static void PrintPopups()
    {
        foreach (IngamePopup popup in IngamePopup.popups)
        {
            List<string> parts = new List<string>();
            Labels(popup.transform, parts);
            foreach (FieldInfo f in popup.GetType().GetFields())
            {
                UIButton button = f.GetValue(popup) as UIButton;
                if (button != null && button.gameObject.activeInHierarchy)
                    parts.Add("[" + f.Name + "]");
            }
            Console.WriteLine("Popup " + popup.GetType().Name + ": " + string.Join(" ", parts));
        }
    }

    static void Labels(Transform t, List<string> parts)
    {
        UILabel label = t.GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(label.text))
            parts.Add(t.name + "=\"" + label.text.Replace("\n", " ") + "\"");
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf)
                Labels(t.GetChild(i), parts);
    }

    /// <summary>
    /// Presses the shown button held in that public field of the newest open popup that has one. Failing
    /// that, calls the popup's public method of that name, as a button wired to it in the prefab would;
    /// failing that, clicks the shown scene object of that name (a HUD or map button). The click comes in
    /// the next frame, after its Starts, as a player's input does.
    /// </summary>
    public static void Click(string name)
    {
        Action click = ClickTarget(name);
        if (click == null)
            Console.WriteLine("Nothing shown has a button or action " + name);
        else
            Engine.Frame(0.05f, click);
    }

    static Action ClickTarget(string name)
    {
        for (int i = IngamePopup.popups.Count - 1; i >= 0; i--)
        {
            IngamePopup popup = IngamePopup.popups[i];
            FieldInfo f = popup.GetType().GetField(name);
            Component button = f == null ? null : f.GetValue(popup) as Component;
            if (button != null && button.gameObject.activeInHierarchy)
                return () => button.SendMessage("OnClick");
            if (popup.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null) != null)
                return () => popup.SendMessage(name);
        }
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
            if (t.name == name)
                return () => t.SendMessage("OnClick");
        return null;
    }
}
