/*
 * Campaign selection popup. ShowPopup checks saved progress, then opens the screen if its prefab
 * exists; otherwise it starts the highest campaign directly. On awake the screen records itself as
 * the static instance returned by GetInstance and loads or creates the save. It then centers the
 * maximum unlocked campaign's button and plays the final-screen music. On destroy the instance is
 * cleared only if it still refers to this object. NotifyScroll ties the scroll progress bar to an
 * indicator and the arrow buttons.
 */
using System.Collections.Generic;
using UnityEngine;

public class CampaignSelectionScreen : IngamePopup 
{
    public List<CampaignSelectionButton> campaignButtonList;
    private static CampaignSelectionScreen instance;

    public bool moveToMainMenu;

    public UIProgressBar progress;
    public Transform progressShow;

    public GameObject leftButton, rightButton;

    public static bool PopupExists()
    {
        if (PrefabLibrary.GetPopup(typeof(CampaignSelectionScreen), false) != null)
        {
            return true;
        }

        return false;
    }
    
    public static void ShowPopup(bool moveToMainMenu = false, System.Action afterShowPopup = null)
    {
        Saves.CheckProgress();
        if (PopupExists())
        {
            var o = PrefabLibrary.GetPopup(typeof(CampaignSelectionScreen), true);
            var popup = NGUITools.AddChild(GuiBase.GetPopupParent(), o.gameObject).GetComponent<CampaignSelectionScreen>();

            popup.moveToMainMenu = moveToMainMenu;
            popup.StartAnimation();
            if (afterShowPopup != null) afterShowPopup();
        }
        else
        {
            ProgressLogic.StartMaxCampaign(moveToMainMenu);
        }

    }

    public void NotifyScroll()
    {
        // Maps progress 0..1 to x from 100 to -100, so 0.25 gives 50.
        progressShow.localPosition = new Vector3(-200 * (progress.value - 0.5f), 0, 0);
        // The left arrow shows only above 1/6 and the right arrow only below 5/6.
        if (leftButton != null) NGUITools.SetActive(leftButton, progress.value > 1.0f / 6.0f);
        if (rightButton != null) NGUITools.SetActive(rightButton, progress.value < 5.0f / 6.0f);
    }

    void CenterCurrentCampaignButton()
    {
        var c = ProgressLogic.GetMaxUnlockedCampaign();
        Debug.Log("CenterCurrentCampaignButton: " + c);
        foreach (var b in campaignButtonList)
        {
            if (b.campaign == c)
            {
                Debug.Log("Centering: " + c, b.gameObject);
                b.CenterCampaignButton();
                // Stops at the first match; if no button matches, nothing is centered.
                return;
            }
        }
    }

    public void ToMainMenu()
    {
        if (moveToMainMenu)
        {
	        // The menu load is requested before the popup closes.
	        ScenesLogic.LoadMenu();
        }
        Close();
    }

    protected override void ManualAwake()
    {
        instance = this;
        Saves.LoadSaveOrCreateNew();
        CenterCurrentCampaignButton();
        Music.Play(MusicTrackKind.FinalScreen, false);
    }

    public static CampaignSelectionScreen GetInstance()
    {
	    return instance;
    }

    protected override void ManualOnDestroy()
    {
	    // Guard so that destroying an older screen does not clear a newer one's reference.
	    if (instance == this)
		    instance = null;
    }
    
    internal void DisableAllButtons()
    {
	    foreach (var button in campaignButtonList)
	    { 
		    button.Disable();
	    };
    }
}
