/*
 * Exercises popups, timeouts, purchases, lives and floating texts on a UI-only scene. Start resets
 * prefs and progress, turns VIP on, zeroes the ad counter, installs a new BillingService and loads
 * the UI scene. Time moves by calling Engine.Frame in 0.05-second steps. Shown turns the open
 * popups into a string such as "ConfirmPopup:A", so a test can compare the whole popup stack at
 * once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GuiTests {
    static void Start() {
        PlayerPrefs.DeleteAll();
        The.progress = null;
        GlobalSetup.vip = true;
        ZenmerexHelper.adsRequested = 0;
        The.paymentService = new BillingService();
        SceneBuilder.StartUiOnly();
    }

    static void Run(float seconds) {
        for (float t = 0; t < seconds; t += 0.05f)
            Engine.Frame();
    }

    /// <summary>The open popups, "Type:header" for the confirm popups.</summary>
    static string Shown() {
        return string.Join(";", IngamePopup.popups.Select(p => p.GetType().Name + (p is ConfirmPopup c ? ":" + c.Header.text : "")));
    }

    static void NoErrors() {
        Assert.DoesNotContain(Engine.Log, line => line.StartsWith("Error:"));
    }

    [Fact]
    public void QueuedPopupsWaitForTheOpenOneAndCloseCountsOnce() {
        Start();
        int closed = 0;
        // A opens at once, while B and C are queued. Closing B opens E, so the expected order is
        // A, B, E, C.
        ConfirmPopup.ShowPopup("A", () => closed++);
        GuiBase.AddPopupQueue(() => ConfirmPopup.ShowPopup("B", () => ConfirmPopup.ShowPopup("E")));
        GuiBase.AddPopupQueue(() => ConfirmPopup.ShowPopup("C"));
        Run(1);
        Assert.Equal("ConfirmPopup:A", Shown());

        // Two closes in one frame, while the destroy waits for the frame's end.
        IngamePopup a = IngamePopup.popups[0];
        // Two timed closes of A in the same frame must run its close action once and open only the
        // next queued popup.
        UIUtils.SetTimeout(a.Close, 100, "close");
        UIUtils.SetTimeout(a.Close, 100, "close");
        Run(0.2f);
        Assert.Equal(1, closed);
        Assert.Equal("ConfirmPopup:B", Shown());

        // Closing A again after it is gone changes nothing.
        a.Close();
        Assert.Equal(1, closed);
        Assert.Equal("ConfirmPopup:B", Shown());
        Printer.Click("CloseButton");
        Assert.Equal("ConfirmPopup:E", Shown());
        Printer.Click("CloseButton");
        Assert.Equal("ConfirmPopup:C", Shown());
        Printer.Click("CloseButton");
        Assert.Equal("", Shown());

        // Destroyed by a scene load, never closed.
        ConfirmPopup.ShowPopup("D", () => closed++);
        IngamePopup d = IngamePopup.popups[0];
        // Loading the UI scene destroys D without closing it, so a later Close on it runs no close
        // action.
        SceneBuilder.StartUiOnly();
        d.Close();
        Assert.Equal(1, closed);
        NoErrors();
    }

    [Fact]
    public void MissionPopupClosesItselfAfterItsTimeoutAndStartsTheGame() {
        PlayerPrefs.DeleteAll();
        The.progress = null;
        GlobalSetup.bot = false;
        Saves.CheckProgress();
        // Level 1 is completed so level 2 can start. After the difficulty confirm, the mission
        // popup shows level 2 and its short target text before play begins.
        ProgressLogic.SetLevelCompleted(Campaign.FirstCampaign, 1, 0);
        SceneBuilder.StartCampaign(2);
        Printer.Click("ConfirmButton");
        Run(1.1f);
        MissionPopup popup = (MissionPopup)IngamePopup.popups.Single();
        Assert.Equal("Level 2", popup.levelName.text);
        Assert.Equal(The.level.GetShortTargetText(), popup.winConditionPanel.text.text);
        Assert.False(The.gameLogic.IsGamePlaying());
        // The popup stays up through 2.6 more seconds and is gone within the next 0.6, when play
        // starts.
        Run(2.6f);
        Assert.Single(IngamePopup.popups);
        Run(0.6f);
        Assert.Empty(IngamePopup.popups);
        Assert.True(The.gameLogic.IsGamePlaying());
        NoErrors();
    }

    [Fact]
    public void TimeoutNeverRunsAtOnceAndHonoursItsKeyAndPopups() {
        Start();
        List<string> fired = new List<string>();
        // The test expects these results: a delay of 0 still waits for a frame. The second "k"
        // timeout, passed true, takes over from the first, so a never runs. c, passed false twice,
        // waits until the open popup closes.
        UIUtils.SetTimeout(() => fired.Add("a"), 100, "k");
        UIUtils.SetTimeout(() => fired.Add("b"), 100, "k", true);
        UIUtils.SetTimeout(() => fired.Add("c"), 0, "w", false, false);
        UIUtils.SetTimeout(() => fired.Add("d"), 0, "d");
        ConfirmPopup.ShowPopup("A");
        Assert.Empty(fired);
        Run(0.5f);
        Assert.Equal(new[] { "d", "b" }, fired);
        Printer.Click("CloseButton");
        Engine.Frame();
        Assert.Equal(new[] { "d", "b", "c" }, fired);
    }

    [Theory]
    [InlineData("ConfirmButton", "second")]
    [InlineData("CloseButton", "first")]
    public void ConfirmRunsOnlyTheSecondActionAndClosingOnlyTheFirst(string button, string expected) {
        Start();
        string ran = "";
        // Confirm runs only the second action and closing runs only the first; either one also
        // closes the popup.
        ConfirmPopup.ShowPopup("Sure?", "Yes", () => ran += "second", () => ran += "first");
        Printer.Click(button);
        Assert.Equal(expected, ran);
        Assert.Equal("", Shown());
        NoErrors();
    }

    [Theory]
    [InlineData(true, 1, true, null, "SmallItemPopup")]
    [InlineData(true, 1, true, "SmallItemPopup", "ConfirmPopup:You already have the premium account.")]
    [InlineData(false, 1, true, null, "LifeAndPremiumPopup")]
    [InlineData(false, 1, true, "LifeAndPremiumPopup", "LifePopup")]
    [InlineData(false, 1, false, null, "LifePopup")]
    [InlineData(false, 0, true, null, "VipPopup")]
    [InlineData(false, 0, true, "VipPopup", "ConfirmPopup")]
    public void LifeAndVipPopupTakesEachBranchAndFallback(bool premium, int livesSpent, bool vip, string missing, string expected) {
        Start();
        GlobalSetup.vip = vip;
        if (premium)
            Wealth.Add(WealthType.PREMIUM_ACCOUNT, 1, TransactionType.PurchasePremium);
        Wealth.Consume(WealthType.LIVES, livesSpent, TransactionType.SpendLife);
        if (missing != null)
            UnityEngine.Object.Destroy(PrefabLibrary.GetPopup(typeof(IngamePopup).Assembly.GetType(missing)).gameObject);
        Engine.Frame();
        GuiBase.ShowLifeAndVipPopup();
        Assert.StartsWith(expected, Shown());
        Assert.Single(IngamePopup.popups);
    }

    [Fact]
    public void LifePopupRefillsLivesForRubiesOrOpensTheShop() {
        Start();
        int closed = 0;
        Wealth.Consume(WealthType.LIVES, 2, TransactionType.SpendLife);
        // Two lives at LifeToRubyRatio rubies each: the refill spends all of them, restores
        // MaxLives and calls the close action once. With no rubies, the second refill opens the
        // shop and the spent life stays spent.
        Wealth.Add(WealthType.RUBIES, 2 * RubySetup.LifeToRubyRatio, TransactionType.Cheats);
        LifePopup.ShowPopup(() => closed++);
        Engine.Frame();
        Printer.Click("ConfirmButton");
        Assert.Equal(new[] { RubySetup.MaxLives, 0, 1 }, new[] { Wealth.Get(WealthType.LIVES), Wealth.Get(WealthType.RUBIES), closed });

        Wealth.Consume(WealthType.LIVES, 1, TransactionType.SpendLife);
        LifePopup.ShowPopup(null);
        Engine.Frame();
        Printer.Click("ConfirmButton");
        Assert.Equal(RubySetup.MaxLives - 1, Wealth.Get(WealthType.LIVES));
        Assert.Equal("BuyScreenNew", Shown());
    }

    [Fact]
    public void BuySpellBuysNothingWithTooFewRubiesAndStillFinishes() {
        Start();
        // One ruby short of the price: confirm buys nothing and keeps the rubies, but still calls
        // the finish action once.
        int rubies = RubySetup.GetBoosterPrice(SpellKind.AddMoves) - 1;
        Wealth.Add(WealthType.RUBIES, rubies, TransactionType.Cheats);
        int before = GlobalLogic.GetBoosterCount(SpellKind.AddMoves), finished = 0;
        BuySpellPopup.ShowPopup(SpellKind.AddMoves, false, () => finished++);
        Engine.Frame();
        Printer.Click("ConfirmButton");
        Assert.Equal(new[] { before, rubies, 1 }, new[] { GlobalLogic.GetBoosterCount(SpellKind.AddMoves), Wealth.Get(WealthType.RUBIES), finished });
        NoErrors();
    }

    [Fact]
    public void LoseLevelPopupCountsFailuresAndAsksForAnAdEverySecondTime() {
        Start();
        // Level index 12 with 20 moves, and targets of 3 harvest plus all red candy (Count -1
        // reads as "all"), which gives the failed-mission text checked below.
        The.level = EditorGui.CreateNewLevel();
        The.level.IndexTotal = 12;
        The.level.MoveLimit = 20;
        The.level.WinCondition = WinCondition.DestroyTargetItems;
        The.level.TargetCandies.Add(new ItemCount { ItemKind = ItemKind.Harvest, Count = 3 });
        The.level.TargetCandies.Add(new ItemCount { ItemKind = ItemKind.Normal, Color = ColorKind.Red1, Count = -1 });
        int crossed = 0;
        for (int i = 1; i <= 4; i++) {
            LoseLevelPopup.ShowPopup(LostCondition.MovesOut, () => crossed++);
            Run(2);
            // Each show counts one failure under level12failed, and an ad is asked for every
            // second failure: i / 2 gives 0, 1, 1, 2.
            Assert.Equal(i, PlayerPrefs.GetInt("level12failed"));
            Assert.Equal(i / 2, ZenmerexHelper.adsRequested);
            // Escape runs the cross action once while a LoseLevelPopup is still the only popup;
            // Close then clears it for the next round.
            Engine.PressKey(KeyCode.Escape);
            Engine.Frame();
            Assert.Equal(i, crossed);
            LoseLevelPopup popup = (LoseLevelPopup)IngamePopup.popups.Single();
            Assert.Equal("Out of moves! Target: Destroy 3 harvest, all red candy in 20 moves", popup.failedMissionLabel.text);
            Assert.NotNull(popup.unitTexture.mainTexture);
            popup.Close();
        }
        NoErrors();
    }

    [Fact]
    public void FloatingTextPoolReusesTheOldestAfter24() {
        Start();
        List<TextAnimation> texts = new List<TextAnimation>();
        // 25 texts come from a pool of 24. The 25th reuses the first, now showing 240 in red, and
        // it is hidden within 1.5 seconds.
        for (int i = 0; i < 25; i++)
            texts.Add(GuiBase.SpawnColoredText(Vector3.zero, 10 * i, 2));
        Assert.Equal(24, texts.Distinct().Count());
        Assert.Same(texts[0], texts[24]);
        Assert.Equal("240", texts[24].label.text);
        Assert.Equal(Color.red, texts[24].label.color);
        Run(1.5f);
        Assert.False(texts[24].gameObject.activeSelf);

        // One big text at a time.
        Assert.NotNull(GuiBase.SpawnBigText("Big"));
        Assert.Null(GuiBase.SpawnBigText("Again"));
        // After 1.1 seconds the first big text has ended, so another is allowed.
        Run(1.1f);
        Assert.NotNull(GuiBase.SpawnBigText("Again"));

        // A new scene's UI starts a new pool, and a big text cut short by the load ended.
        SceneBuilder.StartUiOnly();
        TextAnimation fresh = GuiBase.SpawnColoredText(Vector3.zero, 5, 1);
        Assert.True(fresh != null && !texts.Contains(fresh));
        Assert.NotNull(GuiBase.SpawnBigText("After"));
        NoErrors();
    }
}
