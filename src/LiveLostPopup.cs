/*
 * Plays a short lost-life animation after a failed level. The lives label steps from the old count
 * to the new one, or shows infinity for premium players; a "-1" or "-0" label fades in and slides;
 * and the popup closes itself on a timer. The two-argument ShowPopup picks a follow-up
 * LoseLevelPopup when the caller gives no onClose.
 */
using System;
using UnityEngine;

// popup, shown when lost level
public class LiveLostPopup : IngamePopup
{
    #region Vars
    public UILabel livesLabel;
    public UILabel minusLiveAnim;
    public UILabel loseTextLabel;

    #endregion
    #region Methods
    public static bool PopupExists()
    {
        if (PrefabLibrary.GetPopup(typeof (LiveLostPopup), false) != null)
        {
            return true;
        }
        return false;
    }
    
    public static void ShowPopup(LostCondition lostCondition, int lives, bool premium, Action onClose = null)
    {
        IngamePopup popup = PrefabLibrary.GetPopup (typeof (LiveLostPopup));
        // Without a prefab, the close callback runs at once so the lose flow still continues.
        if (popup == null)
        {
            Debug.LogError("LiveLostPopup is null!");
            if (onClose!=null)
                onClose();
            return;
        }

        LiveLostPopup instance = NGUITools.AddChild (
            GuiBase.GetPopupParent (),popup.gameObject).GetComponent<LiveLostPopup> ();
        instance.SetLivesLeft(lostCondition, lives, premium);
		instance.onClose = onClose;
        // Closes any open pause popup before the animation starts.
        instance.CheckPausePopups();
        instance.StartAnimation ();
    }

    private void CheckPausePopups()
    {
        LevelPausePopup.CloseInstance();
    }
    #endregion
    /// <summary>
    /// With the defaults, the counter changes after 700 ms and the popup closes after 2000 ms, or
    /// 800 ms for bots. A lose-text label adds 0.7 s to the slide and 700 ms to both timers, giving
    /// for example 1400 ms and 2700 ms.
    /// </summary>
    internal void SetLivesLeft(LostCondition lostCondition, int lives, bool premium)
    {
        minusLiveAnim.alpha = 0f;
        float minusDuration = 2f;
        int timeout = 700;
        int closeTimeout = 2000;

        if (GlobalSetup.bot)
            closeTimeout = 800;

        if (loseTextLabel != null)
        {
            loseTextLabel.text = Localization.Get(lostCondition.ToString());
            minusDuration += 0.7f;
            timeout += 700;
            closeTimeout += 700;
        }

        if (!premium)
        {
            minusLiveAnim.text = "-1";
            // lives is the count after the loss, so with lives 2 the label reads 3 first and 2
            // after the timeout.
            livesLabel.text = string.Format(Localization.Get("LivesLeftSimple"), lives + 1);
            UIUtils.SetTimeout(delegate
                               {
                // The popup may be gone by the time the timer fires, hence the null checks.
                if (livesLabel!=null)
                    livesLabel.text = string.Format(Localization.Get("LivesLeftSimple"), lives);

                if (minusLiveAnim != null)
                {
                    TweenAlpha.Begin(minusLiveAnim.gameObject, minusDuration / 3, 1);
                    TweenPosition.Begin(minusLiveAnim.gameObject, minusDuration, new Vector2(-48, 60));
                }
            }, timeout, "LiveLostAnimation1");
        }
        else
        {
            minusLiveAnim.text = "-0";
            // Premium players lose nothing, so the label shows the infinity sign and the badge
            // reads "-0".
            livesLabel.text = string.Format(Localization.Get("LivesLeftSimple"), '\u221e');
            UIUtils.SetTimeout(delegate
                               {
                if (minusLiveAnim != null)
                {
                    TweenAlpha.Begin(minusLiveAnim.gameObject, minusDuration / 3, 1);
                    TweenPosition.Begin(minusLiveAnim.gameObject, minusDuration, new Vector2(-48, 60));
                }
            }, timeout, "LiveLostAnimation1Simple");
        }
        UIUtils.SetTimeout(Close, closeTimeout, "LiveLostAnimationAutoClose");
    }

    /// <summary>
    /// Reads premium status and lives from Wealth. With no onClose, the follow-up lose popup offers
    /// Replay when lives remain and the loss was not manual, and QuitGame otherwise.
    /// </summary>
    public static void ShowPopup(LostCondition lostCondition, Action onClose=null)
    {
        bool premium = Wealth.IsPremiumAccount();
        int lives = Wealth.Get(WealthType.LIVES);
        if (onClose == null)
        {
            if (Wealth.IsLivesOk() && lostCondition != LostCondition.ManualLost)
                ShowPopup(lostCondition, lives, premium, delegate { LoseLevelPopup.ShowPopup(lostCondition, ScenesLogic.Replay); });
            else
                ShowPopup(lostCondition, lives, premium, delegate { LoseLevelPopup.ShowPopup(lostCondition, ScenesLogic.QuitGame); });
        }
        else
        {
            ShowPopup(lostCondition, lives, premium, onClose);
        }
    }
 
}
