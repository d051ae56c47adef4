/*
 * Drives the launch bonuses through their saved history. Each test resets the engine, preferences,
 * scheduled notifications and progress, then measures rubies gained by a launch or a claim as a
 * before/after difference. Time passing is simulated by moving a bonus's stored lastUsed date back
 * and writing the history to preferences again, so the bonus code sees an older use while the
 * clock stays put. The tests share static state, which is why the assembly's CollectionBehavior
 * turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BonusTests {
    static int Rubies() { return Wealth.Get(WealthType.RUBIES); }

    /// <summary>
    /// Clears the static stores the bonus code reads, so saved bonuses, notifications or progress
    /// from one test cannot carry into the next.
    /// </summary>
    static void Fresh() {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Notifications.scheduled.Clear();
        The.progress = null;
        SceneBuilder.LaunchOptions(new string[0]);
    }

    /// <summary>Dates the saved history of a bonus back, as if that many days had passed.</summary>
    static void DaysPass(string bonusId, int days) {
        BonusHistoryHolder holder = BonusSetupAbstract.GetBonusHistory();
        // Moving lastUsed back by N days makes the bonus look used N days earlier; the edited
        // holder is written back through SetHistoryInPrefs so that the next read of the history
        // sees the change.
        holder.GetHistory(bonusId).lastUsed -= TimeSpan.FromDays(days);
        BonusSetupAbstract.SetHistoryInPrefs(holder);
    }

    /// <summary>
    /// Rubies gained by one chained-bonus grant; 0 means nothing was granted.
    /// </summary>
    static int Claim() {
        int before = Rubies();
        BonusSetup.GrantChainedBonusIfAvailable();
        return Rubies() - before;
    }

    static int Launch() {
        int before = Rubies();
        SceneBuilder.Launch();
        return Rubies() - before;
    }

    [Fact]
    public void LaunchGrantsRegistrationOnceAndDailyBonusOncePerDay() {
        Fresh();
        string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString(), "prefs");
        PlayerPrefs.UseFile(file);
        try {
            // First launch on empty prefs: the registration bonus gives 10 and day one of the
            // chain gives 5.
            Assert.Equal(10 + 5, Launch());
            // The next launch of the same day reads the saved file.
            PlayerPrefs.UseFile(file);
            // Progress is cleared so this launch does not reuse the in-memory progress of the
            // previous one.
            The.progress = null;
            Assert.Equal(0, Launch());
            Assert.Equal(15, Rubies());
            // Backdating both histories by a day makes the next launch a new day. The chain goes
            // on to its second day (10), while the one-time registration bonus stays spent.
            DaysPass("chainedBonus", 1);
            DaysPass("registrationBonus", 1);
            Assert.Equal(10, Launch());
            Assert.False(BonusSetup.IsBonusAvailable(BonusKind.RegistrationBonus, BonusSetupAbstract.GetBonusHistory()));
            Assert.Single(Notifications.scheduled);
            Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error:"));
        } finally {
            PlayerPrefs.UseFile(null);
            System.IO.Directory.Delete(System.IO.Path.GetDirectoryName(file), true);
        }
    }

    [Fact]
    public void ChainRunsOverConsecutiveDaysAndStartsOver() {
        Fresh();
        List<int> gained = new List<int>();
        // Over nine days, the first claim of each day pays and a second claim that day pays
        // nothing. The seventh day pays 50, and the eighth starts the chain over at 5.
        for (int day = 0; day < 9; day++) {
            if (day > 0)
                DaysPass("chainedBonus", 1);
            gained.Add(Claim());
            Assert.Equal(0, Claim());
        }
        Assert.Equal(new[] { 5, 10, 15, 20, 25, 30, 50, 5, 10 }, gained);
    }

    [Fact]
    public void MissedDaysStartTheChainOver() {
        Fresh();
        Claim();
        DaysPass("chainedBonus", 1);
        Claim();
        // A three-day gap breaks the chain, so the claim pays the first-day 5 again, and
        // chainedUse counts from there: 2 after the next day.
        DaysPass("chainedBonus", 3);
        Assert.Equal(5, Claim());
        DaysPass("chainedBonus", 1);
        Assert.Equal(10, Claim());
        Assert.Equal(2, BonusSetupAbstract.GetBonusHistory().GetHistory("chainedBonus").chainedUse);
    }

    [Fact]
    public void VipBonusOnceADayForPremiumPlayersOnly() {
        Fresh();
        Launch();
        Assert.Equal(0, Launch());
        // The VIP bonus appears only once premium is owned: 100 on the first premium launch, then
        // nothing again that day.
        Wealth.Add(WealthType.PREMIUM_ACCOUNT, 1, TransactionType.PurchasePremium);
        Assert.Equal(100, Launch());
        Assert.Equal(0, Launch());
        DaysPass("vipBonusRubies", 1);
        int before = Rubies();
        // Called directly, this pays the VIP bonus; the first response carries its id, type and
        // amount.
        BonusResponse response = BonusSetup.ProcessAndGetPremiumBonuses()[0];
        Assert.Equal(100, Rubies() - before);
        Assert.Equal(new object[] { "vipBonusRubies", BonusType.VIP, 100 }, new object[] { response.bonusId, response.bonusType, response.rewards[0].amount });
    }
}
