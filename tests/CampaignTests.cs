/*
 * Plays the first campaign end to end through the engine's frame loop. Tests open the world map or
 * a level, click buttons by name through Printer, advance time by calling Engine.Frame in
 * 0.05-second steps, and read back progress, wealth and open popups. A win is forced with the F11
 * key while GlobalSetup.cheats is on. Any test that changes cheats, campaign requirements, prices
 * or the payment service puts them back in finally, because all of these are static.
 * Debug.LogError and LogException write lines starting with "Error:", and NoErrors looks for those
 * in Engine.Log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CampaignTests
{
    /// <summary>
    /// One frame per 0.05 seconds asked, so 1.5 seconds runs about 30 frames.
    /// </summary>
    static void Frames(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.05f)
            Engine.Frame();
    }

    /// <summary>
    /// Compares exact runtime types, so a popup of a derived type does not count.
    /// </summary>
    static bool Open(Type popup)
    {
        return IngamePopup.popups.Any(p => p.GetType() == popup);
    }

    static void NoErrors()
    {
        Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error:"));
    }

    /// <summary>
    /// The first file the directory listing returns from the levels folder next to the test
    /// binaries.
    /// </summary>
    static string LevelFile()
    {
        return System.IO.Directory.GetFiles(System.IO.Path.Combine(AppContext.BaseDirectory, "levels"))[0];
    }

    static CampaignConfig First
    {
        get { return CampaignConfig.GetCampaign(Campaign.FirstCampaign); }
    }

    /// <summary>
    /// Single throws if the current scene has no button, or several buttons, for that index, so the
    /// world map must be loaded first.
    /// </summary>
    static LevelButtonNewUnity MapButton(int levelIndex)
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(LevelButtonNewUnity)).Cast<LevelButtonNewUnity>().Single(b => b.levelIndex == levelIndex);
    }

    /// <summary>Starts campaign level N from its map button and plays it to a win through the F11 cheat; returns the final score.</summary>
    static int WinLevel(int index)
    {
        // Goes through the difficulty selector, then the tutorial (level 1) or mission popup,
        // closing each by its button before cheating the win.
        SceneBuilder.StartCampaign(index);
        Assert.True(Open(typeof(DifficultySelectorPopup)));
        Printer.Click("ConfirmButton");
        Frames(1.5f);
        Assert.True(Open(index == 1 ? typeof(TutorialPopup) : typeof(MissionPopup)));
        Printer.Click("CloseButton");
        Frames(0.5f);
        // F11 is the cheat key, so callers turn GlobalSetup.cheats on beforehand; the loop then
        // waits up to 600 frames for the win popup.
        Engine.PressKey(KeyCode.F11);
        for (int i = 0; i < 600 && !Open(typeof(WinLevelPopup)); i++)
            Engine.Frame();
        Assert.True(Open(typeof(WinLevelPopup)));
        // The score is read while the win popup is still open.
        return The.gameLogic.score;
    }

    [Fact]
    public void WinningLevelOneCompletesItWithStarsAndPaysTheFirstWinRewardOnce()
    {
        PlayerPrefs.DeleteAll();
        // Cheats let F11 win the level; the flag is static, so finally turns it off again.
        GlobalSetup.cheats = true;
        try
        {
            int score = WinLevel(1);
            NoErrors();
            LevelConfig level = First.GetLevelByIndex(1, false);
            Assert.True(ProgressLogic.IsLevelCompleted(level));
            Assert.Equal(score, ProgressLogic.GetCampaignProgress(Campaign.FirstCampaign).levelScores[1]);
            // Level 1 sets no score targets, so a win reaches all three.
            Assert.Equal(3, ProgressLogic.GetStars(level));
            // First win of level 1: 1 + 2*1 once, plus 1 + 1*1 for every win.
            Assert.Equal(5, Wealth.Get(WealthType.RUBIES));
            // A win logs a LevelStat line naming the campaign, the level index and the score.
            Assert.Contains(Engine.Log, l => l.StartsWith("LevelStat FirstCampaign 1: score " + score));

            // Closing the win popup returns to the world map after one frame. There, level 1 shows
            // as completed and level 2 as the next active level.
            Printer.Click("CloseButton");
            Engine.Frame();
            Assert.Equal("WorldMap", Application.loadedLevelName);
            Assert.True(MapButton(1).textureOnCompleted.activeSelf);
            Assert.True(MapButton(2).textureOnActive.activeSelf);

            // A second win pays only the every-win 2 rubies (5 + 2 = 7). Each of the two plays
            // spent one life, leaving MaxLives - 2.
            WinLevel(1);
            NoErrors();
            Assert.Equal(7, Wealth.Get(WealthType.RUBIES));
            Assert.Equal(RubySetup.MaxLives - 2, Wealth.Get(WealthType.LIVES));
        }
        finally
        {
            GlobalSetup.cheats = false;
        }
    }

    [Fact]
    public void ALockedLevelStartsNothingAndWinningTheLastLevelCompletesTheGame()
    {
        PlayerPrefs.DeleteAll();
        The.progress = null;
        SceneBuilder.StartWorldMap();
        // Indexes start at 1, so Levels.Count is the last level. With nothing completed that level
        // is locked: StartCampaign stays on the map, opens no popup and spends no life.
        int last = First.Levels.Count;
        SceneBuilder.StartCampaign(last);
        Assert.Empty(IngamePopup.popups);
        Assert.Equal(new[] { "WorldMap", RubySetup.MaxLives.ToString() }, new[] { Application.loadedLevelName, Wealth.Get(WealthType.LIVES).ToString() });

        GlobalSetup.cheats = true;
        try
        {
            // Completing every earlier level with score 0 unlocks the last one.
            for (int i = 1; i < last; i++)
                ProgressLogic.SetLevelCompleted(Campaign.FirstCampaign, i, 0);
            WinLevel(last);
            // Closing the last level's win popup opens the completed-game popup, and closing that
            // returns to the map.
            Printer.Click("CloseButton");
            Assert.True(Open(typeof(CompletedGamePopup)));
            Printer.Click("CloseButton");
            Engine.Frame();
            Assert.Equal("WorldMap", Application.loadedLevelName);
            NoErrors();
        }
        finally
        {
            GlobalSetup.cheats = false;
        }
    }

    /// <summary>
    /// Each row sets the first campaign's requirements. No stars needed opens the difficulty
    /// selector, and one star needed opens the unlock popup. A required Update campaign opens a
    /// confirm popup even when no stars are needed.
    /// </summary>
    [Theory]
    [InlineData(0, false, typeof(DifficultySelectorPopup))]
    [InlineData(1, false, typeof(CampaignUnlockPopup))]
    [InlineData(0, true, typeof(ConfirmPopup))]
    public void AMapLevelOpensByItsCampaignsUnlockState(int stars, bool afterUpdateCampaign, Type popup)
    {
        PlayerPrefs.DeleteAll();
        // First is the config the map reads, so this change takes effect there; finally restores
        // LevelRequirementsNone and empty Requirements for later tests.
        First.levelRequirements = new LevelRequirementsAll { stars = stars };
        if (afterUpdateCampaign)
            First.Requirements.Add(Campaign.Update);
        try
        {
            SceneBuilder.StartWorldMap();
            Engine.Frame();
            MapButton(1).SendMessage("OnClick");
            Engine.Frame();
            // Exactly one popup must be open, and of the row's type.
            Assert.Equal(new[] { popup }, IngamePopup.popups.Select(p => p.GetType()));
            NoErrors();
        }
        finally
        {
            First.levelRequirements = new LevelRequirementsNone();
            First.Requirements.Clear();
        }
    }

    [Fact]
    public void TheUnlockPopupShowsTheRubiesAskedFor()
    {
        PlayerPrefs.DeleteAll();
        First.levelRequirements = new LevelRequirementsAll { ruby = 50 };
        try
        {
            SceneBuilder.StartWorldMap();
            Engine.Frame();
            // The player holds 9 of the 50 rubies asked for; the ruby panel shows that as "9/50".
            Wealth.Add(WealthType.RUBIES, 9, TransactionType.Cheats);
            MapButton(1).SendMessage("OnClick");
            Engine.Frame();
            CampaignUnlockPopup popup = (CampaignUnlockPopup)IngamePopup.popups.Single();
            Assert.Equal(new[] { "Rubies 9/50", "Collect 50 rubies to unlock this campaign." }, new[] { popup.rubyPanelName.text, popup.rubyPanelDescr.text });
            NoErrors();
        }
        finally
        {
            First.levelRequirements = new LevelRequirementsNone();
        }
    }

    [Fact]
    public void TheUnlockPopupsStarsButtonPlaysTheFirstUnlockedLevelShortOfThreeStars()
    {
        PlayerPrefs.DeleteAll();
        // An Update campaign with no levels that needs 5 stars. Level 1's three stars fall short,
        // so the unlock popup's stars button has to send the player back into the first campaign.
        CampaignSetup.Campaigns[Campaign.Update] = new CampaignConfig { Campaign = Campaign.Update, Requirements = new List<Campaign>(),
            Levels = new List<LevelConfig>(), levelRequirements = new LevelRequirementsAll { stars = 5 } };
        try
        {
            SceneBuilder.StartWorldMap();
            // Level 1 sets no score targets: completing it gives its three stars.
            ProgressLogic.SetLevelCompleted(Campaign.FirstCampaign, 1, 0);
            // A level read from file is moved into the locked Update campaign, so the selector
            // opens the unlock popup for it.
            LevelConfig locked = SceneBuilder.ReadLevel(LevelFile());
            locked.Campaign = Campaign.Update;
            GuiBase.ShowDifficultySelectorOrLoadLevel(locked);
            // The stars button loads the first unlocked level without three stars. Level 1 already
            // has three, so it loads level 2 of the first campaign.
            Printer.Click("StarsButton");
            Assert.Equal("Game", Application.loadedLevelName);
            Assert.Equal(Campaign.FirstCampaign, The.level.Campaign);
            Assert.Equal(2, The.level.Index);
            NoErrors();
        }
        finally
        {
            CampaignSetup.Campaigns.Remove(Campaign.Update);
        }
    }

    [Fact]
    public void LivesComeBackOneADelayUpToMaxLives()
    {
        PlayerPrefs.DeleteAll();
        The.progress = null;
        Assert.True(Wealth.Consume(WealthType.LIVES, 3, TransactionType.SpendLife));
        Assert.Equal(RubySetup.MaxLives - 3, Wealth.Get(WealthType.LIVES));

        // Lives come back one per LifeIncomeDelay since LastHeartIncrease, so 2.5 delays ago
        // returns 2 of the 3 lives spent.
        The.progress.wealth.LastHeartIncrease = DateTime.UtcNow.AddSeconds(-2.5 * RubySetup.LifeIncomeDelay);
        Assert.Equal(RubySetup.MaxLives - 1, Wealth.Get(WealthType.LIVES));
        // The half delay already waited still counts toward the next life.
        Assert.InRange((DateTime.UtcNow - The.progress.wealth.LastHeartIncrease).TotalSeconds, 0.5 * RubySetup.LifeIncomeDelay - 5, 0.5 * RubySetup.LifeIncomeDelay + 5);

        // A day ago covers far more delays than needed, yet lives stop at MaxLives.
        The.progress.wealth.LastHeartIncrease = DateTime.UtcNow.AddDays(-1);
        Assert.Equal(RubySetup.MaxLives, Wealth.Get(WealthType.LIVES));

        // Spending every life succeeds, one more fails, and lives are no longer OK. Premium makes
        // IsLivesOk true even with no lives left.
        Assert.True(Wealth.Consume(WealthType.LIVES, RubySetup.MaxLives, TransactionType.SpendLife));
        Assert.False(Wealth.Consume(WealthType.LIVES, 1, TransactionType.SpendLife));
        Assert.False(Wealth.IsLivesOk());
        Wealth.Add(WealthType.PREMIUM_ACCOUNT, 1, TransactionType.PurchasePremium);
        Assert.True(Wealth.IsLivesOk());
    }

    [Fact]
    public void TooFewRubiesBuyNoUnlockerAndAShopPurchaseStaysUnpaid()
    {
        PlayerPrefs.DeleteAll();
        // Cleared here; the shop purchase below sets The.paymentService again, which the test then
        // uses to mark purchases paid.
        The.paymentService = null;
        int price = RubySetup.CampaignUnlockerPrice;
        RubySetup.CampaignUnlockerPrice = 10;
        // The campaign asks for the ruby unlocker at a price of 10. With 9 rubies the buy button
        // buys nothing and opens the shop instead.
        First.levelRequirements = new LevelRequirementsAll { artifact = ArtifactKind.UnlockerRuby };
        try
        {
            SceneBuilder.StartWorldMap();
            Engine.Frame();
            Wealth.Add(WealthType.RUBIES, 9, TransactionType.Cheats);
            MapButton(1).SendMessage("OnClick");
            Frames(0.5f);
            Printer.Click("BuyCampaignButton");
            Frames(0.5f);
            Assert.Equal(9, Wealth.Get(WealthType.RUBIES));
            Assert.False(Wealth.HasArtifact(ArtifactKind.UnlockerRuby));
            Assert.Equal(UnlockState.RequirementsNotMet, ProgressLogic.GetCampaignUnlockState(Campaign.FirstCampaign));
            Assert.True(Open(typeof(BuyScreenNew)));

            // The 100-ruby pack is found by its label text; its price reads 3.99 and it has no
            // bonus text.
            BuyScreenButton pack = UnityEngine.Object.FindObjectsOfType(typeof(BuyScreenButton)).Cast<BuyScreenButton>().Single(b => b.valueLabel.text == "100 [ruby]");
            Assert.Equal(new[] { "3.99", "" }, new[] { pack.priceLabel.text, pack.bonusLabel.text });
            pack.SendMessage("OnClick");
            Engine.Frame();
            // Starting a purchase only logs it. Rubies stay at 9 until it is paid, and the shop
            // closes.
            Assert.Contains("Billing: purchase of purchase_100_rubies started, not paid", Engine.Log);
            Assert.Equal(9, Wealth.Get(WealthType.RUBIES));
            Assert.False(Open(typeof(BuyScreenNew)));

            // Only the test's own calls pay them; each purchase then gives what it buys.
            The.paymentService.MarkPaid("purchase_100_rubies");
            Payments.Purchase(PurchaseKind.purchase_100_rubies);
            The.paymentService.MarkPaid("no_ads");
            Payments.Purchase(PurchaseKind.no_ads);
            // With 9 + 100 = 109 rubies, the unlocker costs 10, leaves 99 and unlocks the
            // campaign; no_ads adds 1.
            Printer.Click("BuyCampaignButton");
            Assert.Equal(new[] { 99, 1 }, new[] { Wealth.Get(WealthType.RUBIES), Wealth.Get(WealthType.NO_ADS) });
            Assert.Equal(UnlockState.Unlocked, ProgressLogic.GetCampaignUnlockState(Campaign.FirstCampaign));
            NoErrors();
        }
        finally
        {
            RubySetup.CampaignUnlockerPrice = price;
            First.levelRequirements = new LevelRequirementsNone();
            The.paymentService = null;
        }
    }

    [Fact]
    public void FailuresRaiseTheLimitEveryIntervalAndTheSaveSurvivesAReload()
    {
        PlayerPrefs.DeleteAll();
        // The world map loads progress. The level is set as The.level because UpdateTimesFailed
        // counts failures against it.
        SceneBuilder.StartWorldMap();
        LevelConfig level = First.GetLevelByIndex(1, false);
        The.level = level;
        for (int i = 0; i < 2; i++)
            GlobalLogic.UpdateTimesFailed();
        // After two failures the limit stays 20. The third failure adds 0.1 × 20 = 2, making 22; a
        // limit of 0 stays 0, and a level outside any campaign is never raised.
        Assert.Equal(20, GlobalLogic.GetLimitUsingDynamicDifficulty(level, 20));
        GlobalLogic.UpdateTimesFailed();
        // FirstCampaign: every 3 failures add 0.1 of the limit.
        Assert.Equal(new[] { 22, 0 }, new[] { GlobalLogic.GetLimitUsingDynamicDifficulty(level, 20), GlobalLogic.GetLimitUsingDynamicDifficulty(level, 0) });
        LevelConfig dev = SceneBuilder.ReadLevel(LevelFile());
        dev.Campaign = Campaign.None;
        Assert.Equal(20, GlobalLogic.GetLimitUsingDynamicDifficulty(dev, 20));

        // A later, lower score keeps the best, 500. With targets 100/500/900 that earns 2 stars,
        // First.Levels[1] has none, and the total is 2.
        ProgressLogic.SetLevelCompleted(Campaign.FirstCampaign, 1, 500);
        ProgressLogic.SetLevelCompleted(Campaign.FirstCampaign, 1, 100);
        level.TargetScore = 100;
        level.TargetScore2 = 500;
        level.TargetScore3 = 900;
        Assert.Equal(new[] { 2, 0, 2 }, new[] { ProgressLogic.GetStars(level), ProgressLogic.GetStars(First.Levels[1]), ProgressLogic.GetTotalStars() });
        Wealth.Add(WealthType.RUBIES, 3, TransactionType.BonusIncome);

        // Dropping progress and calling CheckProgress rebuilds it from PlayerPrefs. The best
        // score, level 2 as the highest unlocked, three failures, the rubies and the campaign's
        // starting boosters all survive.
        The.progress = null;
        Saves.CheckProgress();
        CampaignProgress progress = ProgressLogic.GetCampaignProgress(Campaign.FirstCampaign);
        Assert.Equal(new[] { 500, 2, 3 }, new[] { progress.levelScores[1], progress.maxUnlockedLevelIndex, progress.timesFailed[1] });
        Assert.Equal(3, Wealth.Get(WealthType.RUBIES));
        Assert.Equal(new SpellSetup().AvailableSpells[Campaign.FirstCampaign], The.progress.boosters);
        Assert.Equal(22, GlobalLogic.GetLimitUsingDynamicDifficulty(level, 20));
        // An index past the end returns level 1's config when the second argument is true, and
        // null when it is false.
        Assert.Same(level, First.GetLevelByIndex(First.Levels.Count + 1, true));
        Assert.Null(First.GetLevelByIndex(First.Levels.Count + 1, false));
    }
}
