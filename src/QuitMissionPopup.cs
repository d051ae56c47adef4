/*
 * Shows a confirmation popup before the player leaves a mission, with the level's short target
 * text and its race's unit image. EndGame and RestartGame both record a manual loss, leading to
 * quitting or replaying. ShowPopup calls SetLevelConfig before SetText because SetText reads
 * currentLevel. Without a prefab, no popup appears and the loss is applied at once.
 */
using UnityEngine;
using System.Linq.Expressions;
using System;

public class QuitMissionPopup : IngamePopup
{
    public UILabel text;
    public UI2DSprite unitTexture;
    public WinConditionPanel winConditionPanel;
    private LevelConfig currentLevel;

    public static bool PopupExists()
    {
        if (PrefabLibrary.GetPopup(typeof(QuitMissionPopup), false) != null)
        {
            return true;
        }

        return false;
    }

    public static void ShowPopup(LevelConfig level, System.Action onClose = null)
    {
        if (PopupExists())
        {
            var prefab = PrefabLibrary.GetPopup(typeof(QuitMissionPopup), true);
            var popup = NGUITools.AddChild(GuiBase.GetPopupParent(), prefab.gameObject).GetComponent<QuitMissionPopup>();
            popup.onClose = onClose;
            popup.SetLevelConfig(level);
            popup.SetText();
            popup.StartAnimation();
        }
        else
        {
            // With no popup, onClose runs before the loss is recorded, and the loss is skipped if
            // there is no game logic.
            if (onClose != null)
            {
                onClose();
            }

            if (The.gameLogic != null)
            {
                The.gameLogic.Lose(LostCondition.ManualLost, ScenesLogic.QuitGame);
            }
        }
    }

    private void SetLevelConfig(LevelConfig level)
    {
        currentLevel = level;
        if (winConditionPanel != null)
        {
            winConditionPanel.SetCurrentLevel(currentLevel);
        }
    }

    public void EndGame()
    {
        // Closes the popup first, then records the manual loss and quits.
        Close();
        The.gameLogic.Lose(LostCondition.ManualLost, ScenesLogic.QuitGame);
    }

    public void RestartGame()
    {
        Close();
        The.gameLogic.Lose(LostCondition.ManualLost, ScenesLogic.Replay);
    }

    public void SetText()
    {
        if (text != null && currentLevel != null)
        {
            text.text = currentLevel.GetShortTargetText();
        }

        if (unitTexture != null && currentLevel != null)
        {
            // The image comes from the level's race, mapped to its monster kind.
            MonsterKind unit = Races.RaceMonster(currentLevel.GetRace());
            SetUnitTexture(unitTexture, unit);
        }
    }

    public void SetUnitTexture(UI2DSprite unitTexture, MonsterKind unitMonsterKind)
    {
        VersusImages.SetTexture(unitTexture, ref unitMonsterKind, VersusImageKind.Small);

        var tween = unitTexture.GetComponent<TweenPosition>();

        if (tween != null)
        {
            // Resetting tweenFactor to 0 restarts the slide from its start each time the image is
            // set.
            tween.tweenFactor = 0;
            tween.PlayForward();
            tween.enabled = true;
        }
    }
}
