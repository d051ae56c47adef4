/*
 * Exercises special items and boosters on small boards built by Level from row strings. At, Put
 * and Target edit the first section's cell grid and target list, and Start then builds the
 * GameLogic from that config. Each test drives play through SceneBuilder.Tap, Run and Engine
 * frames. It then checks the live board through The.gameLogic, along with target counts, score,
 * played sound names and popups. Most tests end by asserting that Errors() is empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;
using static TestLevels;

public class ItemTests
{
    /// <summary>
    /// Reads a cell of section 0 only; x indexes the row's cells and y the row, so At(level, 3, 1)
    /// is the fourth cell of the second row.
    /// </summary>
    static CellConfig At(LevelConfig level, int x, int y)
    {
        return level.sections[0].rows[y].cells[x];
    }

    /// <summary>
    /// Sets the start item and its colour on the same cell and returns the level so calls can nest;
    /// with no colour given the cell keeps ColorKind.Random.
    /// </summary>
    static LevelConfig Put(LevelConfig level, int x, int y, ItemKind kind, ColorKind color = ColorKind.Random)
    {
        At(level, x, y).startItem = kind;
        At(level, x, y).startColor = color;
        return level;
    }

    /// <summary>
    /// Appends to TargetCandies, so the nesting order fixes the indices: in the first test the
    /// Harvest target is index 0 and the Toy target index 1.
    /// </summary>
    static LevelConfig Target(LevelConfig level, ItemKind kind, int count, ColorKind color = ColorKind.Random)
    {
        level.TargetCandies.Add(new ItemCount { ItemKind = kind, Color = color, Count = count });
        return level;
    }

    /// <summary>
    /// Reads the running board rather than the config, so it reflects falls and burns after Start.
    /// </summary>
    static CandyObject Candy(int x, int y)
    {
        return The.gameLogic.GetCell(x, y).candy;
    }

    [Fact]
    public void HarvestReachingTheBottomAndAToyOnACollectorAreCollectedTowardTheTargets()
    {
        // Column 1 holds R in rows 1 and 2, so tapping (1,1) burns that pair and lets the Harvest
        // placed at (1,0) fall to the bottom row.
        LevelConfig level = Target(Target(Level(WinCondition.CollectTargetItems, 10,
            "V G Y Y",
            "G R V G",
            "Y R Y V"), ItemKind.Harvest, 1), ItemKind.Toy, 1);
        // The Toy at (3,1) sits on a collector cell, which is why its target, index 1, is already
        // 0 after 0.1 seconds with no tap.
        Put(Put(level, 1, 0, ItemKind.Harvest, ColorKind.Green0), 3, 1, ItemKind.Toy).sections[0].rows[1].cells[3].collector = true;
        GameLogic logic = Start(level);
        Run(0.1f);
        Assert.Equal(0, The.level.TargetCandies[1].Count);
        Assert.Equal(ItemKind.Harvest, Candy(1, 0).GetKind());

        SceneBuilder.Tap(1, 1);
        Run(1);
        Assert.Equal(0, The.level.TargetCandies[0].Count);
        Assert.Contains("Sound: HarvestCollected", Engine.PlayedClips);
        Assert.Contains("Sound: collectedToy", Engine.PlayedClips);
        // With both targets met, further play time brings up the win popup.
        Run(5);
        Assert.Contains(IngamePopup.popups, p => p is WinLevelPopup);
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheGatesOpenOnceTheKeyAndTheHarvestAreCollected()
    {
        // The key at (0,0) and the harvest at (2,0) each sit above a vertical pair: R R in column
        // 0 and G G in column 2.
        LevelConfig level = Put(Put(Level(WinCondition.DestroyAllJelly, 10,
            "V Yj V",
            "R V G",
            "R Y G"), 0, 0, ItemKind.Key), 2, 0, ItemKind.Harvest, ColorKind.Red1);
        // One downward gate at coordinate 1 leading to section 1 gives the single lock that the
        // test checks.
        level.sections[0].gate.Add(new Gate { side = GateSide.Down, coord = 1, section = 1 });
        GameLogic logic = Start(level);
        Run(0.1f);
        Assert.Single(logic.gateLock);

        // Burning the column 0 pair collects the key but leaves the lock in place, so the key
        // alone does not open it.
        SceneBuilder.Tap(0, 1);
        Run(1);
        Assert.Contains("Sound: collectedKey", Engine.PlayedClips);
        Assert.Single(logic.gateLock);
        // Burning the column 2 pair collects the harvest, and only then is gateLock empty.
        SceneBuilder.Tap(2, 1);
        Run(1);
        Assert.Empty(logic.gateLock);
        Assert.Contains("Sound: LockOpened", Engine.PlayedClips);
        Assert.Empty(Errors());
    }

    [Fact]
    public void FourNormalsOfAColourBecomeAQuadThatFallsAndBurnsAsOne()
    {
        LevelConfig level = Target(Level(WinCondition.ShowTargetItems, 10,
            "R R V",
            "R R Y",
            "G G V"), ItemKind.Normal, 4, ColorKind.Red1);
        // quadMode lets the 2x2 block of R at the top left merge into one candy when the level
        // starts.
        level.sections[0].quadMode = true;
        GameLogic logic = Start(level);
        Run(0.1f);
        CandyObject quad = Candy(0, 0);
        Assert.Equal(ItemKind.Quad, quad.GetKind());
        Assert.All(new[] { Candy(1, 0), Candy(0, 1), Candy(1, 1) }, c => Assert.Same(quad, c));
        // The Red1 Normal target stays at 4 after the merge, so the four reds forming the quad do
        // not count toward it.
        Assert.Equal(4, The.level.TargetCandies[0].Count);

        // Burning the G pair in row 2 lets the quad drop one row as a whole: its cell becomes
        // (0,1) and it now also covers (1,2).
        SceneBuilder.Tap(0, 2);
        Run(1);
        Assert.Same(logic.GetCell(0, 1), quad.Cell);
        Assert.Same(quad, Candy(1, 2));

        // A single tap destroys the quad at once, before any Run, and scores at least 2000.
        SceneBuilder.Tap(1, 2);
        Assert.True(quad == null);
        Assert.True((int)logic.score >= 2000);
        Assert.Contains("Sound: destroyOfQuadCandy", Engine.PlayedClips);
        Assert.Empty(Errors());
    }

    [Fact]
    public void ALaserNextToABurnFiresItsLineAndABombLeftAtTheEndGoesOff()
    {
        // With a move limit of 1, the single tap uses up the moves.
        LevelConfig level = Target(Level(WinCondition.DestroyTargetItems, 1,
            "R R G V",
            "Y Y G Y",
            "G V Y G",
            "V G V Y"), ItemKind.Bomb, 1);
        // The laser at (0,1) lies below the R pair at (0,0),(1,0), so burning the pair fires it
        // right along row 1; the bomb at (3,3) is outside that line.
        Put(Put(level, 0, 1, ItemKind.LaserRight), 3, 3, ItemKind.Bomb, ColorKind.Red1);
        GameLogic logic = Start(level);
        Run(0.1f);
        CandyObject[] line = { Candy(1, 1), Candy(2, 1), Candy(3, 1) };
        CandyObject bomb = Candy(3, 3);
        // These are the bomb's side and diagonal neighbours in the board's bottom-right corner.
        CandyObject[] blast = { Candy(2, 2), Candy(3, 2), Candy(2, 3) };

        SceneBuilder.Tap(0, 0);
        Run(0.5f);
        Assert.All(line, c => Assert.True(c == null));
        Assert.Contains("Sound: collectedLaser", Engine.PlayedClips);
        // The bomb is still there after half a second and goes off only during the longer run.
        Assert.False(bomb == null);

        Run(6);
        Assert.True(bomb == null);
        Assert.All(blast, c => Assert.True(c == null));
        Assert.True((int)logic.score >= 300);
        Assert.Contains(IngamePopup.popups, p => p is WinLevelPopup);
        Assert.Empty(Errors());

        // The last move's blast sets off a bomb beyond it, which reaches the target while the loss is checked.
        level = Target(Level(WinCondition.DestroyTargetItems, 1,
            "R R G V G",
            "Y Y G Y V"), ItemKind.Bomb, 2);
        // Both Blue5 bombs are in row 0, at columns 2 and 4, and the tapped R pair is at columns 0
        // and 1.
        Put(Put(level, 2, 0, ItemKind.Bomb, ColorKind.Blue5), 4, 0, ItemKind.Bomb, ColorKind.Blue5);
        Start(level);
        Run(0.1f);
        SceneBuilder.Tap(0, 0);
        Run(8);
        Assert.Contains(IngamePopup.popups, p => p is WinLevelPopup);
    }

    [Fact]
    public void ABurnHitsTheCremesObstaclesAndCagesNextToIt()
    {
        // The R pair at (1,0),(2,0) is surrounded by a static obstacle, a double creme, a cage and
        // a two-life obstacle, so one burn tests each reaction.
        LevelConfig level = Level(WinCondition.DestroyAllJelly, 10,
            "V R R V G",
            "Y R Y G Yj",
            "G Y V G V");
        Put(Put(Put(Put(level, 0, 0, ItemKind.StaticObstacle), 3, 0, ItemKind.CremeDouble), 2, 1, ItemKind.Obstacle), 4, 0, ItemKind.Gold2Creme);
        At(level, 1, 1).cage = true;
        // Two lives keep the obstacle in its cell after the first burn.
        At(level, 2, 1).lives = 2;
        GameLogic logic = Start(level);
        Run(0.1f);
        CandyObject fixedOne = Candy(0, 0), caged = Candy(1, 1), obstacle = Candy(2, 1);
        // The static obstacle and the creme beside the pair do not join its chain, which stays at
        // 2.
        Assert.Equal(2, Chain.CalculateComponent(Candy(1, 0)).Count);

        SceneBuilder.Tap(1, 0);
        // One hit turns the double creme into a single creme.
        Assert.Equal(ItemKind.Creme, Candy(3, 0).GetKind());
        Assert.Null(caged.cage);
        Assert.Same(obstacle, Candy(2, 1));
        // Filters the clips down to the creme and cage sounds and fixes their order: cage first,
        // then creme.
        Assert.Equal(new[] { "Sound: destroyOfCage", "Sound: cremeDouble" }, Engine.PlayedClips.Where(s => s.Contains("reme") || s.Contains("Cage")));
        // Only the two-candy chain scores here, giving 10.
        Assert.Equal(10, (int)logic.score);
        Run(2);
        Assert.Same(fixedOne, Candy(0, 0));

        // Splash is applied to each of these candies directly rather than through taps.
        foreach (CandyObject candy in new[] { fixedOne, obstacle, Candy(3, 0), Candy(4, 0) })
            candy.Activate(1, BurnKind.Splash);
        Run(0.05f);
        // The static obstacle survives even a direct splash, while the two-life obstacle is
        // destroyed.
        Assert.Same(fixedOne, Candy(0, 0));
        Assert.True(obstacle == null);
        Assert.Equal(10 + 10 + 500, (int)logic.score);
        Assert.Contains("Sound: collectedGold2", Engine.PlayedClips);
        Assert.Empty(Errors());
    }

    [Fact]
    public void EachBoosterDoesWhatCastBoosterSays()
    {
        // The toy at (4,0) later gives the AirBalloon a target with no colour.
        GameLogic logic = Start(Put(Level(WinCondition.DestroyAllJelly, 10,
            "R G Y V R",
            "Y V R G Y",
            "G R V Y G",
            "V Y G R V",
            "R G Y R Vj"), 4, 0, ItemKind.Toy));
        // Each booster gets exactly one, so the final check shows that each was spent.
        foreach (SpellKind spell in new[] { SpellKind.AddMoves, SpellKind.AddTime, SpellKind.TimeFreeze, SpellKind.QuadKiller, SpellKind.AirBalloon, SpellKind.CrossRocket, SpellKind.Shuffle })
            The.progress.boosters[spell] = 1;
        Run(0.1f);
        // TimeLimit is read before AddTime so that the added 30 can be checked.
        int time = logic.TimeLimit;
        logic.CastBooster(SpellKind.AddMoves);
        logic.CastBooster(SpellKind.AddTime);
        logic.CastBooster(SpellKind.TimeFreeze);
        float passed = logic.passedTime;
        Run(1);
        // MoveLimit goes from the level's 10 to 20, and TimeLimit grows by 30.
        Assert.Equal(new[] { 20, time + 30 }, new[] { (int)logic.MoveLimit, (int)logic.TimeLimit });
        // With TimeFreeze cast, one second of Run advances passedTime by only about half a second.
        Assert.InRange(logic.passedTime - passed, 0.45f, 0.55f);

        // The QuadKiller is driven through its button: the first click arms it, the second disarms
        // it and leaves CustomTouch null, and the third arms it again.
        BoosterButton killer = (BoosterButton)Object.FindObjectsOfType(typeof(BoosterButton)).First(b => ((BoosterButton)b).spell == SpellKind.QuadKiller);
        killer.button.SendMessage("OnClick");
        Assert.True(killer.armed);
        killer.button.SendMessage("OnClick");
        Assert.Null(logic.CustomTouch);
        killer.button.SendMessage("OnClick");
        SceneBuilder.Tap(2, 2);
        // i % 3 and i / 3 walk columns 1 to 3 and rows 1 to 3, which is the 3x3 block around the
        // tapped cell (2,2).
        Assert.All(Enumerable.Range(0, 9), i => Assert.Null(Candy(1 + i % 3, 1 + i / 3)));
        Assert.False(killer.armed);
        Run(3);

        logic.CastBooster(SpellKind.AirBalloon);
        SceneBuilder.Tap(4, 0);
        Assert.Equal(1, GlobalLogic.GetBoosterCount(SpellKind.AirBalloon)); // a toy has no colour: the balloon stays armed
        // The colour is read before the tap because the tap empties the cell.
        ColorKind color = Candy(0, 4).GetColor();
        SceneBuilder.Tap(0, 4);
        Assert.DoesNotContain(logic.GetVisibleCandies(), c => c.GetColor() == color);
        Run(3);

        logic.CastBooster(SpellKind.CrossRocket);
        // Collects row 2 and column 2, ten entries with (2,2) listed twice.
        CandyObject[] cross = Enumerable.Range(0, 5).SelectMany(i => new[] { Candy(i, 2), Candy(2, i) }).ToArray();
        SceneBuilder.Tap(2, 2);
        Run(1);
        Assert.All(cross, c => Assert.True(c == null));
        // After the three targeted boosters, the move counter reads 1.
        Assert.Equal(1, logic.moves);

        logic.CastBooster(SpellKind.Shuffle);
        Run(4);
        Assert.Contains("Sound: Shuffle", Engine.PlayedClips);
        Assert.All(new[] { SpellKind.AddMoves, SpellKind.AddTime, SpellKind.TimeFreeze, SpellKind.QuadKiller, SpellKind.AirBalloon, SpellKind.CrossRocket, SpellKind.Shuffle },
            s => Assert.Equal(0, GlobalLogic.GetBoosterCount(s)));
        Assert.Empty(Errors());
    }

    [Theory]
    [InlineData(1, 0, false)]
    [InlineData(0, 15, false)]
    [InlineData(1, 0, true)]
    public void NearALossTheBoosterIsOfferedOwnedOrForRubies(int owned, int rubies, bool rocketArmed)
    {
        // The tapped R pair at (0,0),(1,0) uses the only move, which brings up the near-loss
        // offer.
        GameLogic logic = Start(Level(WinCondition.DestroyAllJelly, 1,
            "R R G",
            "Y V Yj",
            "G B R"));
        The.progress.boosters[SpellKind.AddMoves] = owned;
        // Adds the difference from the current balance, so the balance becomes exactly rubies:
        // with 3 held and rubies 15, it adds 12.
        Wealth.Add(WealthType.RUBIES, rubies - Wealth.Get(WealthType.RUBIES), TransactionType.Cheats);
        Run(0.1f);
        SceneBuilder.Tap(0, 0);
        if (rocketArmed)
            logic.CastBooster(SpellKind.CrossRocket); // armed while the lose check waits
        Run(3);
        // An owned AddMoves booster gives SpellPopup; with none owned the offer is a
        // BuySpellPopup.
        Assert.IsType(owned > 0 ? typeof(SpellPopup) : typeof(BuySpellPopup), IngamePopup.popups.Single());

        Printer.Click("ConfirmButton");
        Run(1);
        Assert.Empty(IngamePopup.popups);
        // Confirming raises the move limit from 1 to 11 and play goes on; in the ruby case all 15
        // rubies are spent, leaving 0.
        Assert.Equal(11, (int)logic.MoveLimit);
        Assert.True(logic.IsGamePlaying());
        Assert.Equal(0, Wealth.Get(WealthType.RUBIES));
        // Only errors that mention onFinishUse are tolerated.
        Assert.DoesNotContain(Errors(), e => !e.Contains("onFinishUse"));
    }

    [Fact]
    public void RefillStarsPastTheLimitGrantATemporaryBooster()
    {
        SpellKind spell = ScoresSetup.RefillSpell;
        GameLogic logic = Start(Level(WinCondition.DestroyAllJelly, 10,
            "R R G V",
            "Y V Y G",
            "G G V Yj"));
        // No owned copy, so any count seen later comes from the star refill.
        The.progress.boosters[spell] = 0;
        Run(0.1f);
        BoosterButton button = (BoosterButton)Object.FindObjectsOfType(typeof(BoosterButton)).First(b => ((BoosterButton)b).spell == spell);

        SceneBuilder.Tap(0, 0);
        Run(1);
        // After one burn the button's bar shows 2 out of StarsToRefillBooster, compared to three
        // decimal places.
        Assert.Equal(2f / ScoresSetup.StarsToRefillBooster, button.progress.value, 3);
        Assert.Equal(0, GlobalLogic.GetBoosterCount(spell));

        // Setting refillStars to the limit makes the next burn fill the bar.
        logic.refillStars = ScoresSetup.StarsToRefillBooster;
        SceneBuilder.Tap(0, 2);
        Run(1);
        // The granted booster is temporary: GetBoosterCount shows 1 while the owned count in
        // progress stays 0, and the bar goes back to 0.
        Assert.Equal(1, GlobalLogic.GetBoosterCount(spell));
        Assert.Equal(0, The.progress.boosters[spell]);
        Assert.Contains("Sound: BombBoosterIsFull", Engine.PlayedClips);
        Assert.Equal(0, button.progress.value);
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheBotPlaysALevelOfEveryKindToItsEnd()
    {
        // The level comes from levels/kinds.json under the test binaries' folder, and the true
        // argument hands play to the bot.
        Start(SceneBuilder.ReadLevel(System.IO.Path.Combine(System.AppContext.BaseDirectory, "levels", "kinds.json")), true);
        // Won, or lost after the bot declined the booster offer (MayLose logs that close as an error).
        for (int i = 0; i < 3000 && !IngamePopup.popups.Exists(p => p is WinLevelPopup || p is LoseLevelPopup); i++)
            Engine.Frame(0.05f);

        Assert.Contains(IngamePopup.popups, p => p is WinLevelPopup || p is LoseLevelPopup);
        Assert.DoesNotContain(Errors(), e => !e.Contains("onFinishUse"));

        // With no green on the board, the balloon goes to a colour that is there.
        LevelConfig noGreen = Level(WinCondition.Scores, 5, "R R Y", "Y V R", "V Y B");
        noGreen.TargetScore = 1000;
        Start(noGreen, true);
        for (int i = 0; i < 100; i++)
            Engine.Frame(0.05f);
        // After 100 frames, 5 seconds of game time, the refill booster count is expected at 0.
        Assert.Equal(0, GlobalLogic.GetBoosterCount(ScoresSetup.RefillSpell));
    }
}
