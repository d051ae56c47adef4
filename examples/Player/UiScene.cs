// The start's UI root: what the game's UIRoot prefab, its GUI prefabs and the popup prefabs hold.
using UnityEngine;

public static partial class SceneBuilder
{
    /// <summary>
    /// Registers the UIRoot prefab (GuiBasePrefabs with the floating-text and progress-bar prefabs)
    /// as "ui/UIRoot" and the popup prefabs with PrefabLibrary; GuiBase.CheckOrAddUIRoot then adds
    /// the root.
    /// </summary>
    public static void BuildUi()
    {
        GameObject root = Prefab("UIRoot", typeof(UIRoot), typeof(GuiBasePrefabs), typeof(GuiBase));
        GuiBasePrefabs prefabs = root.GetComponent<GuiBasePrefabs>();
        prefabs.uiRoot2D = root.GetComponent<UIRoot>();
        prefabs.floatingTextPrefab = FloatingText("FloatingText");
        prefabs.floatingTextRedPrefab = FloatingText("FloatingTextRed");
        prefabs.floatingTextRedPrefab.label.color = Color.red;
        prefabs.smallProgressBarPrefab = Prefab("SmallProgressBar", typeof(UIProgressBar)).GetComponent<UIProgressBar>();
        Engine.RegisterResource("ui/UIRoot", root);
        PrefabLibrary.Add(PopupPrefabs());
        GuiBase.CheckOrAddUIRoot();
    }

    static TextAnimation FloatingText(string name)
    {
        return WidgetTree(Prefab(name), typeof(TextAnimation), 1).GetComponent<TextAnimation>();
    }

    /// <summary>A scene of only a camera and the UI root with its popups, for tests of the GUI.</summary>
    public static void StartUiOnly()
    {
        Engine.Reset();
        new GameObject("Camera").AddComponent<Camera>();
        BuildUi();
    }
}
