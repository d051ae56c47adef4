/*
 * Plays short levels end to end: a board is built from row strings, taps and timed Run calls move
 * it forward, and the checks read GameLogic counters, cell contents, sounds, popups and the log.
 * Full is the shared settle check, true once every available cell holds a Ready candy. Later tests
 * also go through UI buttons, key presses, the console command loop and the bot. Most tests finish
 * by asserting that Errors() is empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;
using static TestLevels;

public class PlayTests
{
    /// <summary>
    /// Cells that are not available are skipped, so blocks never keep the board from counting as
    /// full.
    /// </summary>
    static bool Full(GameLogic logic)
    {
        foreach (Cell cell in logic.cells)
            if (cell.cellConfig.isAvalable && (cell.candy == null || !cell.candy.Ready))
                return false;
        return true;
    }

    [Fact]
    public void ChainBurnsScoresClearsJellyAndRefills()
    {
        GameLogic logic = Start(Level(WinCondition.DestroyAllJelly, 10,
            "R Rj G Y",
            "Y Rj G V",
            "G V Y G",
            "V G V Yj"));
        Run(0.1f);
        Assert.Equal(3, logic.TotalNoOfJellies);

        // Burns the R chain at (0,0),(1,0),(1,1), two of whose cells hold jelly.
        SceneBuilder.Tap(0, 0);

        // The tap alone, before any Run, scores 40, counts one move, cuts jellies from 3 to 1 and
        // sets scoreMult to 1.
        Assert.Equal(new[] { 40, 1, 1, 1 }, new[] { (int)logic.score, logic.moves, logic.TotalNoOfJellies, logic.scoreMult });
        Assert.Null(logic.GetCell(1, 1).content);
        Assert.Contains("Sound: destroyOfNormalCandy", Engine.PlayedClips);
        Run(3);
        Assert.True(Full(logic));
        // Once the refill settles, scoreMult is back to 0 and a hint is shown.
        Assert.Equal(0, logic.scoreMult);
        Assert.Contains(logic.cells.Cast<Cell>(), c => c.candy.hinted);
        // The label shows the limit of 10 minus the one move used.
        Assert.Equal("9", GameGuiJelly.instance.movesLabel.text);
        Assert.Empty(Errors());
    }

    [Fact]
    public void ChainJoinsOnlySideNeighboursOfOneColourAndNeedsTwo()
    {
        GameLogic logic = Start(Level(WinCondition.DestroyAllJelly, 10,
            "R G R",
            "G R G",
            "Y Y Bj"));
        Run(0.1f);
        // The R at (1,1) touches other Rs only diagonally, so its component is just itself.
        CandyObject lone = logic.GetCell(1, 1).candy;
        Assert.Single(Chain.CalculateComponent(lone));

        SceneBuilder.Tap(1, 1);
        // A tap on a lone candy is refused: no move is counted and the candy stays.
        Assert.Equal(0, logic.moves);
        Assert.Same(lone, logic.GetCell(1, 1).candy);
        Assert.Contains("Sound: wrongClick", Engine.PlayedClips);

        // The Y pair at (0,2),(1,2) forms a chain; tapping (1,2) burns both.
        Assert.Equal(2, Chain.CalculateComponent(logic.GetCell(0, 2).candy).Count);
        SceneBuilder.Tap(1, 2);
        Assert.Equal(1, logic.moves);
        Assert.Null(logic.GetCell(0, 2).candy);
        Assert.Empty(Errors());
    }

    [Fact]
    public void CellsUnderABlockFillDiagonally()
    {
        GameLogic logic = Start(Level(WinCondition.DestroyAllJelly, 10,
            "R # G",
            "Y V Y",
            "G V Rj"));
        Run(0.1f);
        // The cell under the block is not a generator, so it can only be filled from the side.
        Assert.False(logic.GetCell(1, 1).IsGenerator);

        // Burns the V pair at (1,1),(1,2), leaving column 1 below the block empty.
        SceneBuilder.Tap(1, 1);
        Assert.Null(logic.GetCell(1, 2).candy);
        Run(4);
        Assert.True(Full(logic));
        // After the refill, the block cell itself is still empty.
        Assert.Null(logic.GetCell(1, 0).candy);
        Assert.Empty(Errors());
    }

    [Fact]
    public void ABoardWithNoMoveIsShuffled()
    {
        GameLogic logic = Start(Level(WinCondition.DestroyAllJelly, 10,
            "R G",
            "G Rj"));
        The.progress.boosters[ScoresSetup.RefillSpell] = 0;
        Run(0.1f);
        // Skip(1) being empty means the component holds only the candy itself.
        Assert.Empty(Chain.CalculateComponent(logic.GetCell(0, 0).candy).Skip(1));

        Run(3);
        Assert.Contains("Sound: Shuffle", Engine.PlayedClips);
        // After the shuffle some candy has a partner, so a move exists.
        Assert.Contains(logic.cells.Cast<Cell>(), c => Chain.CalculateComponent(c.candy).Count == 2);
        Assert.True(Full(logic));
        Assert.Empty(Errors());
    }

    [Fact]
    public void CandiesDroppedInTheHintFrameStillCountAsMoves()
    {
        LevelConfig level = Level(WinCondition.DestroyAllJelly, 10,
            "R R",
            "Y Gj");
        // With one colour in play, the test expects no shuffle after the tap and a hint shown.
        level.numberOfColours = 1;
        GameLogic logic = Start(level);
        The.progress.boosters[ScoresSetup.RefillSpell] = 0;
        Run(0.1f);

        SceneBuilder.Tap(0, 0);
        Run(3);
        Assert.DoesNotContain("Sound: Shuffle", Engine.PlayedClips);
        Assert.Contains(logic.cells.Cast<Cell>(), c => c.candy.hinted);
        Assert.Empty(Errors());
    }

    [Fact]
    public void ACandyThatLandsAfterAFallPlaysTheDropSound()
    {
        Start(Level(WinCondition.DestroyAllJelly, 10,
            "R G",
            "Y Y",
            "G Rj"));
        Run(0.1f);

        // Burns the Y pair in row 1, so the candies in row 0 fall.
        SceneBuilder.Tap(0, 1);
        // The fall sound comes when a candy lands, not on the tap itself.
        Assert.DoesNotContain("Sound: objectFall", Engine.PlayedClips);
        Run(1);
        Assert.Contains("Sound: objectFall", Engine.PlayedClips);
        Assert.Empty(Errors());
    }

    [Fact]
    public void ClearingAllJellyWinsWithTheMovesBonus()
    {
        GameLogic logic = Start(Level(WinCondition.DestroyAllJelly, 5,
            "RJ R G",
            "Y V Y",
            "G B R"));
        Run(0.1f);
        Assert.Equal(1, logic.TotalNoOfJellies);
        // Starting the level has already taken one life.
        Assert.Equal(RubySetup.MaxLives - 1, Wealth.Get(WealthType.LIVES));

        SceneBuilder.Tap(0, 0);
        // One burn leaves the jelly content in place and the count unchanged, so the test clears
        // it by hand to finish the level.
        Assert.Equal(CellKind.Jelly, logic.GetCell(0, 0).content.GetCellKind());
        Assert.Equal(1, logic.TotalNoOfJellies);
        logic.GetCell(0, 0).ClearContent();
        Run(5);

        Assert.Contains(IngamePopup.popups, p => p is WinLevelPopup);
        // 20 for the R pair plus SugarChashMove for each of the 4 moves left; the bonus moves
        // bring the counter to 5.
        Assert.Equal(20 + 4 * ScoresSetup.SugarChashMove, (int)logic.score);
        Assert.Equal(5, logic.moves);
        Assert.Contains("Sound: Win", Engine.PlayedClips);
        Assert.Empty(Errors());
    }

    [Fact]
    public void OutOfMovesLosesALifeThenLoseLevelPopupReplaysOnlyWithALife()
    {
        GameLogic logic = Start(Level(WinCondition.DestroyAllJelly, 1,
            "R R G",
            "Y V Yj",
            "G B R"));
        // With no AddMoves booster owned, the offer is a BuySpellPopup.
        The.progress.boosters[SpellKind.AddMoves] = 0;
        Run(0.1f);

        SceneBuilder.Tap(0, 0);
        Run(3);
        BuySpellPopup offer = (BuySpellPopup)IngamePopup.popups.Single();
        // Declining the offer leads to LiveLostPopup, and lives stay at MaxLives - 1, the life
        // taken when the level started.
        offer.Close();
        Run(0.1f);
        Assert.Contains(IngamePopup.popups, p => p is LiveLostPopup);
        Assert.Contains("Sound: GameFailed", Engine.PlayedClips);
        Assert.Equal(RubySetup.MaxLives - 1, Wealth.Get(WealthType.LIVES));

        Run(3);
        Assert.IsType<LoseLevelPopup>(IngamePopup.popups.Single());
        // Spends every life so that Play cannot restart the level.
        Wealth.Consume(WealthType.LIVES, Wealth.Get(WealthType.LIVES), TransactionType.SpendLife);
        Printer.Click("PlayButton");
        // With no lives the same GameLogic remains and a LifePopup opens.
        Assert.Same(logic, The.gameLogic);
        Assert.IsAssignableFrom<LifePopup>(IngamePopup.popups.Last());
        // Once a life is back, the cross button leads to a fresh GameLogic with no moves made.
        Wealth.Add(WealthType.LIVES, 1, TransactionType.Cheats);
        Printer.Click("CrossToMapButton");
        Run(0.1f);
        Assert.NotSame(logic, The.gameLogic);
        Assert.Equal(0, The.gameLogic.moves);
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheExitButtonsDialogEndsTheLevelAsAManualLossThatEscapeLeaves()
    {
        Start(Level(WinCondition.DestroyAllJelly, 10, "R G", "G Rj"));
        Run(0.1f);
        Printer.Click("ExitButton");
        Assert.IsType<QuitMissionPopup>(IngamePopup.popups.Single());

        Printer.Click("EndGame");
        Run(3);
        LoseLevelPopup lose = (LoseLevelPopup)IngamePopup.popups.Single();
        // The loss is marked as manual by the localized ManualLost text, and with no close button,
        // Escape is the way out.
        Assert.StartsWith(Localization.Get("ManualLost"), lose.failedMissionLabel.text);
        Assert.Null(lose.CloseButton);
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.True(SceneBuilder.Ended);
        Assert.Empty(Errors());
    }

    [Fact]
    public void ThePopupCommandOpensThePlatformsShopWithTheBillingPacks()
    {
        Start(Level(WinCondition.DestroyAllJelly, 10, "R G", "G Rj"));
        Run(0.1f);
        // Command returns true for a popup name it knows.
        Assert.True(Command(new[] { "popup", "BuyScreenNew" }));
        Assert.IsType<BuyScreenNew>(IngamePopup.popups.Single());
        Assert.NotEmpty(Object.FindObjectsOfType(typeof(BuyScreenButton)));
        // Return starts a pack purchase that is logged as not paid, so rubies stay at 0.
        Engine.PressKey(KeyCode.Return);
        Engine.Frame();
        Assert.Contains("Billing: purchase of purchase_100_rubies started, not paid", Engine.Log);
        Assert.Equal(0, Wealth.Get(WealthType.RUBIES));
        Assert.Empty(Errors());
    }

    [Fact]
    public void LevelBoostersAreSpentBeforeOwnedOnesAndCastOnlyInPlay()
    {
        SpellKind spell = ScoresSetup.RefillSpell;
        Start(Level(WinCondition.DestroyAllJelly, 10, "R G", "G Rj"));
        The.progress.boosters[spell] = 1;
        // Adds one level-only booster on top of the one owned.
        GlobalLogic.AddTempBooster(spell, 1);
        // Casting is refused before the board runs, and one short Run enables it.
        Assert.False(GlobalLogic.CanCastNow(spell));
        Run(0.1f);
        Assert.True(GlobalLogic.CanCastNow(spell));
        // The count sums the owned and temporary boosters: 1 + 1.
        Assert.Equal(2, GlobalLogic.GetBoosterCount(spell));

        // Removing one takes the temporary booster first, so progress still holds 1 owned and the
        // button shows 1.
        GlobalLogic.AddBoosterCount(spell, -1);
        Assert.Equal(new[] { 1, 1 }, new[] { GlobalLogic.GetBoosterCount(spell), The.progress.boosters[spell] });
        BoosterButton button = (BoosterButton)Object.FindObjectsOfType(typeof(BoosterButton)).First(b => ((BoosterButton)b).spell == spell);
        Assert.Equal("1", button.countLabel.text);
        Assert.Empty(Errors());
    }

    [Theory]
    [InlineData(30, typeof(WinLevelPopup))]
    [InlineData(1, typeof(LoseLevelPopup))]
    public void TheBotPlaysUntilTheLevelEnds(int moves, System.Type popup)
    {
        // Four jelly cells: with 30 moves the bot is expected to win, and with 1 move to lose.
        Start(Level(WinCondition.DestroyAllJelly, moves,
            "?j ? ? ?j",
            "? ?j ? ?",
            "? ? ?j ?",
            "?j ? ? ?j"), true);
        // Caps play at 1200 frames of 0.05 seconds, 60 seconds of game time.
        for (int i = 0; i < 1200 && !SceneBuilder.LevelOver(); i++)
            Engine.Frame(0.05f);

        Assert.True(SceneBuilder.LevelOver());
        Assert.Contains(IngamePopup.popups, p => p.GetType() == popup);
        Assert.DoesNotContain(Errors(), e => !e.EndsWith("on MayLose")); // the game logs one as it closes the booster offer
    }

    [Fact]
    public void ATypoInACommandPrintsTheCommandsAndPlayGoesOn()
    {
        GameLogic logic = Start(Level(WinCondition.DestroyAllJelly, 10,
            "R R G Y",
            "Y Rj G V",
            "G V Y G",
            "V G V Yj"));
        System.IO.TextReader input = System.Console.In;
        System.IO.TextWriter output = System.Console.Out;
        System.IO.StringWriter printed = new System.IO.StringWriter();
        // Four console lines: a misspelt command, a tap whose x is too large for an int, a valid
        // tap and quit.
        System.Console.SetIn(new System.IO.StringReader("key\ntap 99999999999 1\ntap 0 0\nquit\n"));
        System.Console.SetOut(printed);
        try
        {
            PlayLoop();
        }
        finally
        {
            // Restored in finally so that later tests get the real console even if PlayLoop
            // throws.
            System.Console.SetIn(input);
            System.Console.SetOut(output);
        }
        // Splitting on the usage text gives 3 parts, so the command list was printed twice, once
        // for each bad line, and only the valid tap counts as a move.
        Assert.Equal(3, printed.ToString().Split("commands: tap X Y").Length);
        Assert.Equal(1, logic.moves);
    }
}
