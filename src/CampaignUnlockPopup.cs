/*
 * Shows a popup for a campaign whose level requirements are not yet met. It fills the ruby,
 * friends and stars panels with the player's current amount against the required one, and adds a
 * price line when the requirement is the ruby unlocker artifact. The static ShowPopup checks Fits,
 * creates the prefab under the popup parent, then calls SetCampaign, stores onCheckBuy, wires the
 * buttons through InitButtons and starts the animation, in that order. The buttons lead to buying
 * rubies, buying VIP, inviting friends, buying the artifact directly or playing an unfinished
 * level. ClosePopup closes the popup and then runs onCheckBuy, so the caller can check the
 * campaign's lock state again.
 */
using System;
using UnityEngine;

public class CampaignUnlockPopup : IngamePopup
{
    #region Vars

    public UILabel PopupName;
    public UILabel PopupDescr;

    #region Buttons
    public UIButton RubyButton;
    public UIButton VipButton;
    public UIButton StarsButton;
    public UIButton InviteFriendsButton;
    public UIButton BuyCampaignButton;
    #endregion

    public UILabel vipButtonLabel;

    public UILabel friendsPanelName;
    public UILabel friendsPanelDescr;

    public UILabel rubyPanelName;
    public UILabel rubyPanelDescr;

    public UILabel starPanelName;
    public UILabel starPanelDescr;

    public UILabel buyCampaignsDescr;

    /// <summary>
    /// Campaign shown by this instance; set by SetCampaign and read again by BuyCampaign and
    /// UpdateRubiesAndFriends.
    /// </summary>
    Campaign currentCampaign;
    /// <summary>
    /// Requirements used by SetCampaign and BuyCampaign; this stays a LevelRequirementsNone object
    /// when the campaign is missing from CampaignSetup or has no config.
    /// </summary>
    LevelRequirements levelRequirements;

    public UI2DSprite unitTexture ;

    /// <summary>
    /// Caller's callback, run by ClosePopup after the popup closes; may be null.
    /// </summary>
    Action onCheckBuy;
    #endregion

    /// <summary>
    /// Passed as the callback to BuyScreenNew.ShowPopup from the ruby button. If the campaign is
    /// still RequirementsNotMet, it rewrites the panel texts with fresh ruby, friend and star
    /// counts. Any other state means the requirement is now met, so the popup closes and onCheckBuy
    /// runs.
    /// </summary>
    private void UpdateRubiesAndFriends()
    {
        Debug.Log(ProgressLogic.GetCampaignUnlockState(currentCampaign));
        if (ProgressLogic.GetCampaignUnlockState(currentCampaign) == UnlockState.RequirementsNotMet)
        {
            // Reads the requirements straight from the config rather than from the
            // levelRequirements field.
            LevelRequirements levelRequirement = CampaignConfig.GetCampaign(currentCampaign).levelRequirements;
            if (levelRequirement.IsRuby())
            {
                rubyPanelName.text = string.Format(Localization.Get("rubyPanelName"), Wealth.Get(WealthType.RUBIES), levelRequirement.GetRuby());
                rubyPanelDescr.text = string.Format(Localization.Get("rubyPanelDescr"), levelRequirement.GetRuby());
            }
            if (levelRequirement.IsFriends())
            {
                friendsPanelName.text = string.Format(Localization.Get("friendsPanelName"), Friends.GetFriendsCount(), levelRequirement.GetFriends());
                friendsPanelDescr.text = string.Format(Localization.Get("friendsPanelDescr"), levelRequirement.GetFriends());
            }
            Debug.Log(levelRequirement.IsStars());
            if (levelRequirement.IsStars())
            {
                starPanelName.text = string.Format(Localization.Get("starsPanelName"), ProgressLogic.GetTotalStars(), levelRequirement.GetStars());
                starPanelDescr.text = string.Format(Localization.Get("starsPanelDescr"), levelRequirement.GetStars());
            }
        }
        else
            ClosePopup();
    }

    /// <summary>
    /// Unlike a bare Close, this tells the caller through onCheckBuy, so paths that can change
    /// progress use it.
    /// </summary>
    private void ClosePopup()
    {
        Close();
        if (onCheckBuy != null) onCheckBuy();
    }

    /// <summary>
    /// Must run before InitButtons and before any purchase, because BuyCampaign reads the
    /// levelRequirements set here.
    /// </summary>
    internal void SetCampaign(Campaign campaign)
    {
        currentCampaign = campaign;

        // The default object keeps the Is* checks below callable when the lookup fails, which
        // leaves every panel with its prefab text.
        levelRequirements = new LevelRequirementsNone();
        if (!CampaignSetup.Campaigns.ContainsKey (currentCampaign))
        {
            Debug.LogError("CampaignSetup not contains:"+currentCampaign);
        }
        else
        {
            CampaignConfig campaignConfig = CampaignConfig.GetCampaign(currentCampaign);
            if (campaignConfig == null)
            {
                Debug.LogError("campaignConfig is null");
            }
            else
            {
                levelRequirements = CampaignConfig.GetCampaign(currentCampaign).levelRequirements;
            }
        }
    
        // Each panel label gets the player's current amount and the required one; for example, 40
        // rubies owned against 100 required passes 40 and 100 to the rubyPanelName format.
        if (levelRequirements.IsRuby())
        {
            rubyPanelName.text = string.Format(Localization.Get("rubyPanelName"), Wealth.Get(WealthType.RUBIES), levelRequirements.GetRuby());
            rubyPanelDescr.text = string.Format(Localization.Get("rubyPanelDescr"), levelRequirements.GetRuby());
        }

        if (levelRequirements.IsFriends())
        {
            friendsPanelName.text = string.Format(Localization.Get("friendsPanelName"), 
                                                  Friends.GetFriendsCount(), levelRequirements.GetFriends());
            friendsPanelDescr.text = string.Format(Localization.Get("friendsPanelDescr"), 
                                                   levelRequirements.GetFriends());
        }

        if (levelRequirements.IsStars())
        {
            starPanelName.text = string.Format(Localization.Get ("starsPanelName"), 
                                               ProgressLogic.GetTotalStars(), levelRequirements.GetStars());
            starPanelDescr.text = string.Format(Localization.Get ("starsPanelDescr"), 
                                                levelRequirements.GetStars());
        }

        // The price line is only filled when the requirement is an artifact of kind UnlockerRuby;
        // the price goes into the formatted text followed by the "[ruby]" tag.
        if (levelRequirements.IsArtifact() && levelRequirements.GetArtifact() == ArtifactKind.UnlockerRuby)
        {
            buyCampaignsDescr.text = string.Format(Localization.Get("buyCampaignsDescr"), RubySetup.CampaignUnlockerPrice + " [ruby]");
        }
        
        // The sprite shows the monster tied to the campaign's race; this is skipped when the
        // sprite slot is empty or the config is missing.
        if (unitTexture != null && CampaignConfig.GetCampaign(campaign) != null)
        {
            MonsterKind unitMonsterKind = Races.RaceMonster(CampaignConfig.GetCampaign(campaign).Race);
            SetUnitTexture(unitTexture, unitMonsterKind);
        }
    }
    
    /// <summary>
    /// Sets the sprite image, then rewinds its TweenPosition to the start and plays it forward, so
    /// the slide-in replays each time.
    /// </summary>
    public void SetUnitTexture(UI2DSprite unitTexture, MonsterKind unitMonsterKind)
    {
        VersusImages.SetTexture(unitTexture, ref unitMonsterKind);
        
        TweenPosition tweenPos = unitTexture.GetComponent<TweenPosition>();
        
        if (tweenPos != null)
        {
            tweenPos.tweenFactor = 0f;
            tweenPos.PlayForward();
            tweenPos.enabled = true;
        }
    }
    
    /// <summary>
    /// Spends RubySetup.CampaignUnlockerPrice rubies on the required artifact. When the purchase
    /// call returns false, the buy screen opens instead. When it succeeds, onCompleted runs only if
    /// the campaign now fits its requirements.
    /// </summary>
    void BuyCampaign (Action onCompleted = null)
    {
        Debug.Log ("BuyCampaign");

        if (Wealth.BuyArtifactForRubies(RubySetup.CampaignUnlockerPrice , levelRequirements.GetArtifact()))
        {
            if (Fits(currentCampaign))
            {
                if (onCompleted != null)
                    onCompleted();
            }
        }
        else
        {
            BuyScreenNew.ShowPopup();
        }
    }

    /// <summary>
    /// Each button is optional and is only wired when assigned in the prefab; assigning onClick
    /// replaces any earlier handler.
    /// </summary>
    void InitButtons ()
    {
        if (InviteFriendsButton != null)
        {
            UIEventListener.Get(InviteFriendsButton.gameObject).onClick = a =>
            {
                // With login available, the invite runs after login. Without it, invites go out
                // directly if friends are supported, and otherwise a message is shown. The popup
                // closes in all three cases.
                if (Auth.CanLogin())
                {
                    LoginPopup.ShowPopup(Friends.InviteFriends);
                }
                else if (Friends.IsFriendsSupported())
                    Friends.InviteFriends();
                else
                {
                    Debug.LogError("Leaderboards disabled/Friends disabled/Login disabled");
                    ConfirmPopup.ShowPopup("Friends not supported!");
                }
                ClosePopup ();
            };
        }
        if (BuyCampaignButton != null)
        {
            UIEventListener.Get(BuyCampaignButton.gameObject).onClick = a =>
            {
                BuyCampaign ();
            };
        }
        if (RubyButton != null)
        {
            UIEventListener.Get(RubyButton.gameObject).onClick = a =>
            {
                BuyScreenNew.ShowPopup (UpdateRubiesAndFriends);
            };
        }
        if (VipButton != null)
        {
            UIEventListener.Get(VipButton.gameObject).onClick = a =>
            {
                // Closes right away without waiting for the purchase result; onCheckBuy still runs
                // through ClosePopup.
                Payments.Purchase(PurchaseKind.premium_account);
                ClosePopup ();
            };
        }
        if (StarsButton != null)
        {
            UIEventListener.Get(StarsButton.gameObject).onClick = a =>
            {
                // Uses plain Close, so onCheckBuy is not called when the player leaves to play a
                // level.
                ScenesLogic.LoadIncompletedLevel();
                Close ();
            };
        }
    }

    public static bool PopupExists()
    {
        if (PrefabLibrary.GetPopup(typeof (CampaignUnlockPopup), false) != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shows the popup when the campaign does not fit, or when forced is true even though it fits;
    /// otherwise it only logs. A campaign missing from setup or without a config counts as not
    /// fitting.
    /// </summary>
    public static void ShowPopup(Campaign campaign, Action onCheckBuy = null, bool forced=false)
    {
        if (!Fits(campaign))
        {
            Debug.Log("Show campaitn locked Popup for campaign:" + campaign);
            IngamePopup popup = PrefabLibrary.GetPopup(typeof (CampaignUnlockPopup));
            CampaignUnlockPopup instance = NGUITools.AddChild(GuiBase.GetPopupParent(),
                                        popup.gameObject).GetComponent<CampaignUnlockPopup>();
            instance.SetCampaign(campaign);
            instance.onCheckBuy = onCheckBuy;
            instance.InitButtons();

            instance.StartAnimation();
        } 
        else if (forced)
        {
            Debug.Log("Forced: Show campaitn locked Popup for campaign:" + campaign);
            IngamePopup popup = PrefabLibrary.GetPopup(typeof (CampaignUnlockPopup));
            CampaignUnlockPopup instance = NGUITools.AddChild(GuiBase.GetPopupParent(),
                                        popup.gameObject).GetComponent<CampaignUnlockPopup>();
            instance.SetCampaign(campaign);
            instance.onCheckBuy = onCheckBuy;
            instance.InitButtons();

            instance.StartAnimation();
        }
        else
        {
            Debug.Log("Campaign already fits level requirements! How did i get there?");
        }
    }

    /// <summary>
    /// Returns false, with an error log, for a campaign absent from CampaignSetup or lacking a
    /// config; otherwise it defers to the requirements' own Fits.
    /// </summary>
    static bool Fits(Campaign currentCampaign)
    {
        if (!CampaignSetup.Campaigns.ContainsKey(currentCampaign))
        {
            Debug.LogError("CampaignSetup not contains:" + currentCampaign);
            return false;
        }

        CampaignConfig campaignConfig = CampaignConfig.GetCampaign(currentCampaign);
        if (campaignConfig == null)
        {
            Debug.LogError("campaignConfig is null");
            return false;
        }
        LevelRequirements levelRequirements = campaignConfig.levelRequirements;
        return levelRequirements.Fits(currentCampaign);
    }
}
