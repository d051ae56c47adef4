/*
 * Plays two-section levels and checks what happens when the flood from section 0's input gate
 * reaches its output gate. It covers the gate art and water in both renderers, the moves added,
 * section 1's candies, the target check made on leaving, missing cells in a widened section, and a
 * key that locks the output gate. Each test builds its level with TwoSections and starts it. It
 * then pumps frames with RunWhileInSection0 until play leaves section 0 and asserts on the scene,
 * the HUD and the log.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;
using static TestLevels;

public class SectionTests
{
    /// <summary>Section 0 (water in at the top of column 0, out at the bottom of column 2) leads to section 1 (in at the top of column 0).</summary>
    static LevelConfig TwoSections(WinCondition win, string[] first, params string[] second)
    {
        LevelConfig level = Level(win, 10, first);
        level.sections.Add(Level(win, 10, second).sections[0]);
        // Section -1 marks the gate water enters by; the down gate at column 2 names section 1 as
        // where play goes next, and section 1's up gate names section 0.
        level.sections[0].gate.Add(new Gate { side = GateSide.Up, coord = 0, section = -1 });
        level.sections[0].gate.Add(new Gate { side = GateSide.Down, coord = 2, section = 1 });
        level.sections[1].gate.Add(new Gate { side = GateSide.Up, coord = 0, section = 0 });
        return level;
    }

    static void RunWhileInSection0(GameLogic logic)
    {
        // The 200-frame cap ends the loop if the flood never arrives, so callers assert the
        // section index themselves.
        for (int i = 0; i < 200 && logic.currentSectionIndex == 0; i++)
            Engine.Frame();
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheFloodFromTheInputGateReachesTheOutputGateAndMovesPlayOn(bool shader)
    {
        SceneBuilder.WaterShader = shader;
        GameLogic logic = Start(TwoSections(WinCondition.DestroyAllJelly, new[] { "R # G", "Y V Y", "G B R" }, "R G Rj", "Y V Y"));
        Run(0.2f);
        Vector3 holder = logic.CandiesHolder.localPosition;
        Assert.Equal(shader, logic.waterFlow is WaterFlowShader);
        string[] art = Object.FindObjectsOfType(typeof(Transform)).Select(t => t.name).ToArray();
        // One gate of each kind is drawn and, unlike the keyed level below, no lock.
        Assert.Equal(new[] { 1, 1, 0 }, new[] { "inputGate", "outputGate", "gateLock" }.Select(n => art.Count(a => a.StartsWith(n))));
        Assert.Contains(art, a => a.StartsWith("Corner"));
        MeshRenderer plane = shader ? ((WaterAnimation)Object.FindObjectsOfType(typeof(WaterAnimation)).Single()).GetComponent<MeshRenderer>() : null;

        RunWhileInSection0(logic);
        Assert.Equal(1, logic.currentSectionIndex);
        // Every passable cell and both gate tiles flooded, the wall at (1, 0) kept dry: 10 cells of 6x6.
        if (shader)
        {
            Texture2D texture = (Texture2D)plane.material.mainTexture;
            // The 30x30 texture is 5x5 blocks of 6x6 pixels, so 10 wet cells give 360 opaque
            // pixels; pixel (15, 9) falls in block (2, 1), which is the wall once the 3x3 grid
            // sits one block in from the edge.
            Assert.Equal(360, Enumerable.Range(0, 30 * 30).Count(p => texture.GetPixel(p % 30, p / 30).a == 1));
            Assert.Equal(0, texture.GetPixel(15, 9).a);
            Assert.NotNull(plane.material.GetTexture("Texture2"));
        }
        else
            Assert.Equal(10, Object.FindObjectsOfType(typeof(SpriteRenderer)).Count(s => s.name.StartsWith("waterBig")));
        // Leaving section 0 raises the limit from the configured 10 to 12.
        Assert.Equal(12, (int)logic.MoveLimit);
        Assert.Contains("Deep:Depth 2 of 2", Engine.Log);

        Run(2);
        // Section 1's two rows of three candy cells give 6 candies after 2 seconds.
        Assert.Equal(6, Object.FindObjectsOfType(typeof(CandyObject)).Length);
        Assert.Equal(new Vector3(-2, 5), logic.CandiesHolder.localPosition - holder);
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheHudShowsTheMovesASectionChangeAddsAtOnce()
    {
        GameLogic logic = Start(TwoSections(WinCondition.DestroyAllJelly, new[] { "R # G", "Y V Y", "G B R" }, "R G Rj", "Y V Y"));
        RunWhileInSection0(logic);
        // The label is read with no frame after the change, so it must show the added moves at
        // once.
        Assert.Equal("12", GameGuiJelly.instance.movesLabel.text);
    }

    /// <summary>A target of 5 normal candies that only section 1's generator of 5 red ones can supply: a target of any colour counts them.</summary>
    [Theory]
    [InlineData(ColorKind.Random, true)]
    [InlineData(ColorKind.Yellow2, false)]
    public void LeavingASectionChecksTheLaterSectionsCanSupplyTheTargets(ColorKind color, bool reachable)
    {
        // Section 0 has no wall and section 1 has no candies, so only section 1's red generator
        // can feed the target.
        LevelConfig level = TwoSections(WinCondition.DestroyTargetItems, new[] { "R G Y", "Y V Y", "G B R" }, ". . .", ". . .");
        level.TargetCandies.Add(new ItemCount { ItemKind = ItemKind.Normal, Color = color, Count = 5 });
        level.sections[1].itemGenerator.Add(new ItemGeneratorConfig { ItemKind = ItemKind.Normal, ColorKind = ColorKind.Red1, Count = 5 });
        GameLogic logic = Start(level);
        RunWhileInSection0(logic);
        Run(3);

        // With Yellow2 the failed check opens a losing popup, logs that 0 are left, and keeps the
        // limit at 10 instead of 12.
        Assert.Equal(!reachable, IngamePopup.popups.Any(p => p is LiveLostPopup || p is LoseLevelPopup));
        Assert.Equal(reachable ? new string[0] : new[] { "Error: It is not possible reach target 5xNormal/Yellow2. Left only 0" }, Errors());
        Assert.Equal(reachable ? 12 : 10, (int)logic.MoveLimit);
    }

    /// <summary>A section widened past its rows (as the editor's column count does) and a null cell: both are no cells, as '#' is.</summary>
    [Fact]
    public void CellsMissingFromAWidenedSectionAreNoCells()
    {
        LevelConfig level = TwoSections(WinCondition.DestroyTargetItems, new[] { "R G Y", "Y V Y", "G B R" }, "R G Y", "Y V B");
        level.TargetCandies.Add(new ItemCount { ItemKind = ItemKind.Normal, Count = 1 });
        level.sections[1].numberOfColumns = 4;
        level.sections[1].rows[1].cells[2] = null;
        GameLogic logic = Start(level);
        RunWhileInSection0(logic);
        Run(1);

        Assert.Empty(Errors());
        Assert.Equal(1, logic.currentSectionIndex);
        // GetCell takes the column first: (3, 0) lies past row 0's three cells, and (2, 1) is the
        // cell set to null.
        Assert.False(logic.GetCell(3, 0).cellConfig.isAvalable || logic.GetCell(2, 1).cellConfig.isAvalable);
    }

    [Fact]
    public void AKeyOnTheSectionLocksTheOutputGateUntilItIsCollected()
    {
        LevelConfig level = TwoSections(WinCondition.DestroyAllJelly, new[] { "G Gj Y", "R B Y", "R B V" }, "R G Rj", "Y V Y");
        level.sections[0].rows[0].cells[0].startItem = ItemKind.Key;
        GameLogic logic = Start(level);
        Run(4);
        Assert.Equal(0, logic.currentSectionIndex);
        // Row 3 is the output gate tile under column 2: water reaches the cell above it, but the
        // lock keeps the gate dry.
        Assert.True(logic.waterFlow.IsFlooded(2, 2));
        Assert.False(logic.waterFlow.IsFlooded(2, 3));
        GameObject gateLock = logic.gateLock.Single();

        SceneBuilder.Tap(0, 1);
        RunWhileInSection0(logic);
        Assert.Equal(1, logic.currentSectionIndex);
        // Unity's overloaded == reports the destroyed lock as null.
        Assert.True(gateLock == null);
        Assert.Contains("Sound: LockOpened", Engine.PlayedClips);
        Assert.Empty(Errors());
    }
}
