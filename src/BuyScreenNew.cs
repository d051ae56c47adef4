/*
 * Displays the ruby purchase popup. If the partner config disables real-money purchases, ShowPopup
 * shows a text popup instead. Otherwise it adds the prefab under the popup parent, stores it in
 * GuiBase.paymentWindow and starts its animation. On awake, PreparePayments builds the pack
 * buttons once and sizes the background. Buttons can be filtered by availableIndexes, and in
 * horizontal layout they are capped at ButtonMaxCount and six. ManualStart hides the buttons, and
 * after the open animation InitButtons reveals them with staggered tweens. A click calls BuyRuby,
 * which starts the purchase and closes the popup unless real-money purchases are disabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuyScreenNew : IngamePopup
{
    public int ButtonMaxCount = 20;
    private const float Delay = 0.1f;
    private const float AnimTime = 0.3f;
    private const UITweener.Method MoveMethod = UITweener.Method.EaseOut;
    public BuyScreenButton ButtonPrefab;
    public UISprite MainPanel;
    public List<BuyScreenButton> buyRubyButtonList;
    public GameObject animButton;
    public bool horizontalButtons;
    public int horizontalButtonsCountPerRow;
    public Action onConvert;
    /// <summary>
    /// 1-based positions in the pack list to show, in ascending order; null or empty shows every
    /// pack.
    /// </summary>
    public List<int> availableIndexes;
    public int popularId;
    public int additionalBadgeId;
    public int additionalBonus2Id;
    public static void ShowPopup(Action onClose=null)
    {
        if (PartnerSetup.currentPartnerConfig.realMoneyPurchaseDisabled)
        {
            ConfirmPopup.ShowPopup(String.Format(Localization.Get("CompleteMissionsForGold"), Wealth.Get(WealthType.RUBIES)) + " [ruby]",onClose);
            return;
        }

        var o = PrefabLibrary.GetPopup(typeof(BuyScreenNew), true);
        GuiBase.paymentWindow = NGUITools.AddChild(GuiBase.GetPopupParent(), o.gameObject).GetComponent<BuyScreenNew>();
        GuiBase.paymentWindow.StartAnimation();
        // Set after StartAnimation, replacing whatever onClose the instance had.
        GuiBase.paymentWindow.onClose = onClose;
    }

    protected override void ManualAwake()
    {
        this.PreparePayments();
    }

    public void PreparePayments()
    {
        if (!Payments.PaymentServiceExists())
        {
            Debug.LogError("Payment service is not initialized!");
            ConfirmPopup.ShowPopup("Payment service is not initialized!");
            Close();
            return;
        }

        // Buttons are built only while the list is empty, so calling this again does not duplicate
        // them.
        if (this.buyRubyButtonList.Count == 0)
        {
            // Instantiate count of buttons
            var buttons = The.paymentService.ListAvailableForSellRubiesPacks();
            var buttonCount = 0;
            
            // Every button gets the lowest value-per-price ratio over all packs. For example,
            // packs worth 100 at 1.0 and 550 at 5.0 give ratios 100 and 110, so 100 is passed.
            var minimumValuePerMoneyRatio = float.MaxValue;
            foreach (var purchase in buttons)
            { minimumValuePerMoneyRatio = Math.Min(minimumValuePerMoneyRatio, Payments.GetItemValue(purchase)/Payments.GetItemPriceFloat(purchase)); }
            
            // In vertical layout this cap is only passed to each button; the loop stops at it only
            // when horizontalButtons is set.
            var buttonCountMax = Math.Min(ButtonMaxCount, buttons.Length);
            if (horizontalButtons)
            {
                buttonCountMax = Math.Min(6, buttonCountMax);
            }
            var i = 0;
            foreach (var item in buttons)
            {
                // i is the 1-based position of item in the full pack list and is counted before
                // any skip.
                i++;
                if (horizontalButtons && buttonCount >= buttonCountMax)
                {
                    break;
                }
                
                if (availableIndexes != null && availableIndexes.Count > 0)
                {
                    // With availableIndexes [2,4], pack 1 is skipped, pack 2 becomes button 0,
                    // pack 3 is skipped and pack 4 becomes button 1. After that buttonCount 2
                    // reaches Count, so the rest are skipped.
                    if (buttonCount >= availableIndexes.Count || availableIndexes[buttonCount] != i)
                        continue;
                }

                var go = NGUITools.AddChild(this.ButtonPrefab.transform.parent.gameObject, this.ButtonPrefab.gameObject).GetComponent<BuyScreenButton>();
                this.buyRubyButtonList.Add(go);
                NGUITools.SetActive(go.gameObject, true);
                go.SetPopup(this);
                if (availableIndexes == null || availableIndexes.Count == 0)
                {
                    // Without a filter, the pack with base value 100 is marked popular by its
                    // button index. With a filter, popularId keeps its serialized value.
                    if(Payments.GetItemBaseValue(item)==100) popularId = buttonCount;
                }
                go.Init(item, buttonCount, minimumValuePerMoneyRatio, buttonCountMax, horizontalButtons, popularId,additionalBadgeId,horizontalButtonsCountPerRow,additionalBonus2Id);
                go.SetAction(BuyRuby);
                if (go.isPopular)
                {
                    this.SetAutoFocusButton(go.gameObject);
                }
                buttonCount++;
            }
            // The template is only cloned, and the clones share its parent, so it is hidden once
            // all buttons exist.
            NGUITools.SetActive(this.ButtonPrefab.gameObject, false);
            // Recalculate background height                                    
            if (!horizontalButtons)
            {
                // For example, 5 buttons give a height of 200 + 500 = 700.
                this.MainPanel.height = 200 + buttonCount*100;
            }
        }
    }

    protected override void ManualStart()
    {
        foreach (var item in this.buyRubyButtonList)
        {
            NGUITools.SetActive(item.gameObject, false);
        }
        // This is true except in the editor when not playing.
        if ((!Application.isPlaying && Application.isEditor) == false)
        {
            // animButton replays the reveal animation.
            UIEventListener.Get(animButton).onClick = a => InitButtons();
        }
    }

    protected override void AfterStartAnimation()
    {
        this.InitButtons();
    }

    private void InitButtons()
    {
        // Re-hides every button first, so each reveal starts from hidden.
        ManualStart();
        if ((!Application.isPlaying && Application.isEditor) == false)
        {
            var i = 0;
            foreach (var item in this.buyRubyButtonList)
            {
                NGUITools.SetActive(item.gameObject, true);

                if (!horizontalButtons)
                {
                    // Slides each button from (0,0,-10) to its laid-out position.
                    var tp = TweenPosition.Begin(item.gameObject, AnimTime, item.transform.localPosition);
                    tp.from = new Vector3(0, 0, -10);
                    tp.method = MoveMethod;
                    tp.delay = Delay * i;
                }

                var tt = TweenAlpha.Begin(item.gameObject, AnimTime, 0.95f);
                tt.from = 0f;
                // Staggered by 0.1 s per button, so the fourth button starts after 0.3 s.
                tt.delay = Delay * i;

                i++;
            }
        }
    }

    void BuyRuby(PurchaseKind type)
    {
        if (PartnerSetup.currentPartnerConfig.realMoneyPurchaseDisabled == false)
        {
            Payments.Purchase(type);
            Close();
        }
        else Payments.Purchase(type);
    }
}
