/*
 * Shows the level's goal before play: the level name, the short target text, the win-condition
 * panel, the star thresholds and the level's race monster. It then closes itself after
 * closeTimeout ms. ShowPopup skips it while a win or lose popup is open, and starts the game
 * directly when no prefab exists; startGame is stored as onClose.
 */
using System;

using UnityEngine;

public class MissionPopup : IngamePopup
{
    public UILabel text;
    public UILabel levelName;

    public UI2DSprite unitTexture;

    public StarsWidget starsWidget;
    public WinConditionPanel winConditionPanel;

    LevelConfig currentLevel;

    /// <summary>
    /// Auto-close delay in milliseconds; bots use 800 instead.
    /// </summary>
    public int closeTimeout = 3000;

    public static bool PopupExists()
    {
        if (PrefabLibrary.GetPopup(typeof (MissionPopup), false) != null)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Scans the shared popups list for a win, lose or lost-life popup, matching by exact type.
    /// </summary>
    public static bool WinLosePopupsShown()
    {
        foreach (IngamePopup popup in popups)
        {
            Type currentType = ((Component)popup).GetType ();
            if (currentType == typeof (WinLevelPopup))
                return true;
            if (currentType == typeof (LoseLevelPopup))
                return true;
            if (currentType == typeof (LiveLostPopup))
                return true;
        }
        return false;
    }

    public static void ShowPopup(LevelConfig level, Action startGame = null)
    {
        if (!WinLosePopupsShown())
        {
            if (PopupExists())
            {
                IngamePopup popup = PrefabLibrary.GetPopup (typeof (MissionPopup));
                MissionPopup instance = NGUITools.AddChild (GuiBase.GetPopupParent (),
                                        popup.gameObject).GetComponent<MissionPopup> ();
                instance.SetLevel(level);
                instance.onClose = startGame;
                instance.StartAnimation ();
            }
            else
            {
                if (startGame!=null)
                    startGame();
            }
        }
        else
            Debug.LogWarning("Mission popup not shown - already won/lost");
    }
    
    /// <summary>
    /// Called from Init, so the auto-close timer starts when the level is set, before the opening
    /// animation runs.
    /// </summary>
    public void SetText (string getShortTargetText)
    {
        if (levelName != null)
        {
            levelName.text = string.Format(Localization.Get("LevelName"),
                                           currentLevel.IndexTotal);
        }
        if (text != null)
            text.text = getShortTargetText;

        if (GlobalSetup.bot)
            closeTimeout = 800;

        UIUtils.SetTimeout (Close, closeTimeout, "MissionPopupAutoClose");
    }

    public void SetLevel(LevelConfig level)
    {
        currentLevel = level;
        Init();
    }

    private void Init()
    {
        if (winConditionPanel != null)
        {
            winConditionPanel.SetCurrentLevel(currentLevel);
            // Lets the panel close the popup early.
            winConditionPanel.SetCloseAction(Close);
        }

        SetText (currentLevel.GetShortTargetText ());

        // Without a stars widget, the unit sprite is also left unset.
        if (starsWidget == null)
            return;

        // The current game score is truncated to int for the widget.
        starsWidget.SetLevelConfig(currentLevel, (int) The.gameLogic.score);

        if (unitTexture != null)
        {
            MonsterKind unitMonsterKind = Races.RaceMonster(currentLevel.GetRace());
            SetUnitTexture(unitTexture, unitMonsterKind);
        }
    }

    /// <summary>
    /// Starts the win-condition panel's own animation only after the popup's opening animation.
    /// </summary>
    protected override void AfterStartAnimation()
    {
        if (winConditionPanel!=null)
            winConditionPanel.StartAnimation();
    }
    
    public void SetUnitTexture (UI2DSprite unitTexture, MonsterKind unitMonsterKind)
    {
        VersusImages.SetTexture(unitTexture, ref unitMonsterKind);

        TweenPosition tweenPos = unitTexture.GetComponent<TweenPosition> ();

        if (tweenPos != null)
        {
            tweenPos.tweenFactor = 0f;
            tweenPos.PlayForward ();
            tweenPos.enabled = true;
        }
    }
}
