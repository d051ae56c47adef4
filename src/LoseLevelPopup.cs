/*
 * Shows the level-failed screen. It records a failure count and an analytics event for the level,
 * fills the level and failed-mission labels, binds Play to replay and To Map to quit, and may show
 * a fullscreen ad after the opening animation. ShowPopup must call SetLoseCondition before
 * SetLevel, because Init, called from SetLevel, reads the stored lost condition. When no prefab
 * exists, the close action runs directly, falling back to Replay if there is none.
 */
using System;

using UnityEngine;

public class LoseLevelPopup : IngamePopup
{
    #region Members
    internal LevelConfig currentLevel;
    #endregion

    #region Vars

    public UIButton PlayButton;
    public UIButton ToMapButton;
    public UIButton CrossToMapButton;

    public UI2DSprite unitTexture;

    public UILabel levelLabel;
    public UILabel levelLabelNumber;
    public UILabel failedMissionLabel;

    LostCondition lostCondition;
    /// <summary>
    /// Action for the cross button; stored by SetLoseCondition and run by CloseButtonAction.
    /// </summary>
    System.Action closeButtonAction;

    #endregion

    public static bool PopupExists()
    {
        if (PrefabLibrary.GetPopup(typeof (LoseLevelPopup), false) != null)
        {
            return true;
        }
        return false;
    }

    public static void ShowPopup(LostCondition lostCondition, System.Action closeButtonAction)
    {
        if (PopupExists())
        {

            IngamePopup popup = PrefabLibrary.GetPopup (typeof (LoseLevelPopup));
            Debug.Log ("LoseLevelPopup.ShowPopup");
            LoseLevelPopup instance = NGUITools.AddChild (GuiBase.GetPopupParent (),
                                        popup.gameObject).GetComponent<LoseLevelPopup> ();

            instance.SetLoseCondition (lostCondition, closeButtonAction);
            instance.CheckPausePopups ();
            // Passes the global current level, which also drives the failure counter in Init.
            instance.SetLevel(The.level);

            instance.StartAnimation ();
        }
        else
        {
            Debug.Log("LoseLevelPopup. no exists for condition: "+lostCondition);
            if (closeButtonAction!=null)
                closeButtonAction();
            else
            {
                Debug.LogError("No action for losePopup!");
                ScenesLogic.Replay();
            }
        }
    }

    private void CheckPausePopups()
    {
        LevelPausePopup.CloseInstance();
    }

    /// <summary>
    /// When no action was given, it falls back to quitting to the map and closing the popup.
    /// </summary>
    public void CloseButtonAction()
    {
        if (closeButtonAction!=null)
            closeButtonAction();
        else
        {
            ScenesLogic.QuitGame();
            Close ();
            Debug.LogError("Close button action is null!");
        }
    }

    public void SetLevel(LevelConfig levelConfig)
    {
        currentLevel = levelConfig;
        Init();
        if (unitTexture != null && currentLevel!=null)
        {
            MonsterKind unitMonsterKind = Races.RaceMonster(currentLevel.GetRace());
            SetUnitTexture(unitTexture, unitMonsterKind);
        }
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

    /// <summary>
    /// Each call bumps the PlayerPrefs key "level&lt;n&gt;failed", for example "level12failed" from
    /// 3 to 4, and sends a Failed event. The index comes from The.level, while the labels use
    /// currentLevel.
    /// </summary>
    private void Init()
    {
        int levelIndex = The.level.IndexTotal;
        PlayerPrefs.SetInt("level" + levelIndex +"failed", PlayerPrefs.GetInt("level" + levelIndex +"failed") + 1);
        ZenmerexHelper.SendEventHit("Levels", levelIndex.ToString(), "Failed", 0);

        if (levelLabel!=null)
            levelLabel.text = string.Format (Localization.Get ("LevelFailed"), currentLevel.IndexTotal);
        if (levelLabelNumber!=null)
            levelLabelNumber.text = currentLevel.IndexTotal.ToString();
        // Needs lostCondition to be set already, which is why SetLoseCondition comes first.
        failedMissionLabel.text = currentLevel.GetLostTargetText (lostCondition);

        EventDelegate.Set (ToMapButton.onClick, ScenesLogic.QuitGame);
        EventDelegate.Set (PlayButton.onClick, ScenesLogic.Replay);

        // Escape is bound to the cross button when present, otherwise to the map button.
        if (CrossToMapButton != null)
        { 
            EventDelegate.Set (CrossToMapButton.onClick, CloseButtonAction);
            SetEscButton(CrossToMapButton);
        }
        else
            SetEscButton(ToMapButton);
    }

    /// <summary>
    /// When ads are allowed, the "nextad" counter advances 1500 ms after the animation. Once it
    /// would pass 1, it resets to 0 and an ad shows, so starting from 0 the first eligible loss
    /// shows no ad and the second one does.
    /// </summary>
    protected override void AfterStartAnimation()
    {
        if (ZenmerexHelper.ShowAdsNow())
        {
            UIUtils.SetTimeout (delegate
         {
             int adNumber = PlayerPrefs.GetInt("nextad");
             PlayerPrefs.SetInt("nextad", adNumber + 1);
             if (adNumber + 1 > 1)
             { 
                 PlayerPrefs.SetInt("nextad", 0);
                 ZenmerexHelper.ShowFullscreenAd(3f);
             }
            }, 1500, "LoseLevelShowFullscreenAd");
        }
    }

    public void SetLoseCondition (LostCondition newlostCondition, System.Action onMainMenu)
    {
        lostCondition = newlostCondition;
        closeButtonAction = onMainMenu;
    }
}
