/*
 * Drives the level editor with text commands through EditorHost. Each command returns the controls
 * drawn in the next GUI pass, and tests find buttons, text fields and selection grids in that list
 * by kind, label or order number, then address them as "#order". Brushes are picked by a prefab's
 * art name. Cells are painted with "cell x y", plus "right" for the other mouse button, and
 * EditorHost.Saves counts how often the level was saved. NoErrors also fails on lines starting
 * "Warning: GUI input".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorTests {
    /// <summary>
    /// The controls of the latest GUI pass. Every command replaces them, so ids must be looked up
    /// after the command that drew them.
    /// </summary>
    List<GuiControl> pass;

    /// <summary>A new 9×9 level in the editor, in that mode, with no saves counted yet.</summary>
    void Open(string mode) {
        PlayerPrefs.DeleteAll();
        EditorHost.Open(null);
        pass = EditorHost.Pass();
        Do("click " + Localization.Get("Editor" + mode));
        EditorHost.Saves = 0; // a first Options pass saves the win condition it picks
    }

    void Do(string command) {
        pass = EditorHost.Command(command);
    }

    string Id(string kind, string label) {
        // Takes the first match, so of two controls with the same kind and label the earlier one
        // wins.
        return "#" + pass.First(c => c.Kind == kind && c.Label == label).Order;
    }

    /// <summary>Picks the palette brush drawn with that art.</summary>
    void Brush(string art) {
        // The palette is the only selection grid with a rect. The brush index is the art name's
        // position among its items.
        GuiControl palette = pass.Single(c => c.Kind == "SelectionGrid" && c.Rect.HasValue);
        Do("select #" + palette.Order + " " + Array.IndexOf(palette.Items, art));
    }

    static string Art(ItemKind kind, ColorKind color) {
        return EditorHost.Prefabs.GetPrefab(kind, color, false).name;
    }

    static CellConfig Cell(int x, int y) {
        return EditorGui.GetCell(x, y);
    }

    static void NoErrors() {
        Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error:") || l.StartsWith("Warning: GUI input"));
    }

    [Fact]
    public void PaintsACandyAndAGateThroughTheBoard() {
        Open("Palette");
        Brush(Art(ItemKind.Normal, ColorKind.Red1));
        Do("cell 2 3");
        // One paint sets the cell's item and colour and counts one save.
        Assert.Equal(new object[] { ItemKind.Normal, ColorKind.Red1, 1 }, new object[] { Cell(2, 3).startItem, Cell(2, 3).startColor, EditorHost.Saves });
        Assert.Contains(pass, c => c.Kind == "Button" && c.Label == Art(ItemKind.Normal, ColorKind.Red1));

        // A quad covers 2×2: it is refused where it runs past the board and clears the cells it covers.
        Brush(Art(ItemKind.Quad, ColorKind.Red1));
        // At 8,8 a quad would run into column and row 9 of the 9×9 board, so the paint is refused
        // and no save is counted.
        Do("cell 8 8");
        Assert.Equal(ItemKind.Normal, Cell(8, 8).startItem);
        Assert.Equal(1, EditorHost.Saves);
        Do("cell 1 2");
        Assert.Equal(new[] { ItemKind.Quad, ItemKind.None, ItemKind.None, ItemKind.None }, new[] { Cell(1, 2).startItem, Cell(2, 2).startItem, Cell(1, 3).startItem, Cell(2, 3).startItem });

        Brush(EditorHost.Prefabs.outputGateEditor.name);
        // Painting the output gate at column 8 of row 4 adds a single gate on the right side at
        // coord 4.
        Do("cell 8 4");
        Gate gate = Assert.Single(EditorHost.Level.sections[0].gate);
        Assert.Equal(new object[] { GateSide.Right, 4, 1 }, new object[] { gate.side, gate.coord, gate.section });

        Do("click " + Localization.Get("EditorGates"));
        // In gates mode the 81 cells are buttons with rects in row-major order, so index 4 * 9 + 8
        // = 44 is cell 8,4, which shows the gate art.
        List<GuiControl> cells = pass.Where(c => c.Kind == "Button" && c.Rect.HasValue).ToList();
        Assert.Equal(81, cells.Count);
        Assert.Equal(EditorHost.Prefabs.outputGateEditor.name, cells[4 * 9 + 8].Label);
        NoErrors();
    }

    [Fact]
    public void PaintsACellAfterOptionsWidenTheBoard() {
        // Opens an existing level file; widening it to 7 columns in options must still let the
        // palette paint cell 0,0.
        EditorHost.Open(System.IO.Path.Combine(AppContext.BaseDirectory, "levels", "score.json"));
        pass = EditorHost.Pass();
        Do("click " + Localization.Get("EditorOptions"));
        Do("type " + Id("TextField", Localization.Get("EditorNumberOfColumns")) + " 7");
        Do("click " + Localization.Get("EditorPalette"));
        Brush(Art(ItemKind.Normal, ColorKind.Red1));
        Do("cell 0 0");
        Assert.Equal(ColorKind.Red1, Cell(0, 0).startColor);
        NoErrors();
    }

    [Fact]
    public void ATargetTurnedToAKindWithoutColourDropsItsColour() {
        EditorHost.Open(System.IO.Path.Combine(AppContext.BaseDirectory, "levels", "kinds.json"));
        pass = EditorHost.Pass();
        Do("click " + Localization.Get("EditorOptions"));
        // Two option grids are changed by item index. The test expects the target to end as a toy
        // with colour Random.
        Do("select #" + pass.First(c => c.Kind == "SelectionGrid" && c.Items.Contains("HarvestRed1")).Order + " 2");
        Do("select #" + pass.First(c => c.Kind == "SelectionGrid" && c.Items.Contains("ToyRandom")).Order + " 4");
        ItemCount target = EditorHost.Level.TargetCandies[0];
        Assert.Equal(new object[] { ItemKind.Toy, ColorKind.Random }, new object[] { target.ItemKind, target.Color }); // a toy target of a colour is never met
        NoErrors();
    }

    [Fact]
    public void RightClickTakesTheAlternateAction() {
        Open("Palette");
        Brush(Art(ItemKind.Harvest, ColorKind.Green0));
        Do("cell 0 0");
        // A right click on a harvest cell leaves a normal candy of the same colour.
        Do("cell 0 0 right");
        Assert.Equal(new object[] { ItemKind.Normal, ColorKind.Green0 }, new object[] { Cell(0, 0).startItem, Cell(0, 0).startColor });

        Brush(EditorHost.Prefabs.GetPrefab(CellKind.JellyDouble, false).name);
        Do("cell 1 0");
        Assert.Equal(CellKind.JellyDouble, Cell(1, 0).cellKind);
        // A right click on a double jelly steps it down to a single jelly.
        Do("cell 1 0 right");
        Assert.Equal(CellKind.Jelly, Cell(1, 0).cellKind);

        Brush(EditorHost.Prefabs.inputGateEditor.name);
        Do("cell 3 0");
        // A second input-gate click moves the single gate to coord 5, and a right click on it
        // removes it.
        Do("cell 5 0");
        Assert.Equal(5, Assert.Single(EditorHost.Level.sections[0].gate).coord);
        Do("cell 5 0 right");
        Assert.Empty(EditorHost.Level.sections[0].gate);

        // A right click with a quad brush puts back one normal candy and leaves the cells a quad would cover.
        Brush(Art(ItemKind.Quad, ColorKind.Red1));
        Do("cell 6 6 right");
        Assert.Equal(new[] { ItemKind.Normal, ItemKind.Normal }, new[] { Cell(6, 6).startItem, Cell(7, 7).startItem });

        // Lives: left adds one, other buttons take one away but never below 0.
        Do("click " + Localization.Get("EditorLives"));
        foreach (string c in new[] { "cell 4 4", "cell 4 4", "cell 4 4 right", "cell 5 5 right" })
            Do(c);
        Assert.Equal(new[] { 1, 0 }, new[] { Cell(4, 4).lives, Cell(5, 5).lives });
        // Each of the twelve cell commands saves once, including the right click that leaves 5,5
        // at 0 lives.
        Assert.Equal(12, EditorHost.Saves);
        NoErrors();
    }

    [Fact]
    public void RowAndColumnPlusKeepTheCells() {
        Open("Palette");
        Brush(Art(ItemKind.Normal, ColorKind.Blue5));
        Do("cell 8 8");
        Do("click Row+");
        Do("click Column+");
        Assert.Equal(ColorKind.Blue5, Cell(8, 8).startColor);
        // Row+ and Column+ grow the board to 10×10: 100 cell buttons 64 wide and 10 × 3 narrow
        // buttons 32 wide. Cells 9,9 and 9,0 are new normal candies, and the three saves are the
        // paint, Row+ and Column+.
        Assert.Equal(100, pass.Count(c => c.Kind == "Button" && c.Rect.HasValue && c.Rect.Value.width == 64));
        Assert.Equal(10 * 3, pass.Count(c => c.Kind == "Button" && c.Rect.HasValue && c.Rect.Value.width == 32));
        Assert.Equal(new[] { ItemKind.Normal, ItemKind.Normal }, new[] { Cell(9, 9).startItem, Cell(9, 0).startItem });
        Assert.Equal(3, EditorHost.Saves);
        NoErrors();
    }

    [Fact]
    public void AShiftKeepsTheHiddenCells() {
        Open("Palette");
        Brush(Art(ItemKind.Normal, ColorKind.Yellow2));
        Do("cell 0 0");
        Do("click " + Localization.Get("EditorShift"));
        // In shift mode, ← moves the window so that after Row+ a cell at row 9 exists. ↓ moves the
        // painted cell out of the 9×9 window, and → then ↑ bring it back to 0,1 and then 0,0. The
        // paint, Row+ and each of the four shifts save once, six in all.
        Do("click ←");
        Do("click Row+");
        Assert.NotNull(Cell(8, 9)); // the new row fills the shifted window
        Do("click ↓");
        Assert.DoesNotContain(ColorKind.Yellow2, Enumerable.Range(0, 81).Select(i => Cell(i % 9, i / 9).startColor));
        Do("click →");
        Assert.Equal(ColorKind.Yellow2, Cell(0, 1).startColor);
        Do("click ↑");
        Assert.Equal(ColorKind.Yellow2, Cell(0, 0).startColor);
        Assert.Equal(6, EditorHost.Saves);
        NoErrors();
    }

    [Fact]
    public void OptionsStoreTypedNumbersAndLimitTexts() {
        Open("Options");
        // A whole number is stored as typed, and text that is not a whole number stores 0. The
        // author is cut to 40 characters, and each of the three typings saves once.
        Do("type " + Id("TextField", Localization.Get("EditorMoveLimit")) + " 30");
        Assert.Equal(30, EditorHost.Level.MoveLimit);
        Do("type " + Id("TextField", Localization.Get("EditorMoveLimit")) + " 3x");
        Assert.Equal(0, EditorHost.Level.MoveLimit);
        Do("type " + Id("TextField", Localization.Get("LevelAuthor")) + " " + new string('a', 45));
        Assert.Equal(new string('a', 40), EditorHost.Level.author);
        Assert.Equal(3, EditorHost.Saves);
        NoErrors();
    }

    [Fact]
    public void CopyAndPasteASection() {
        Open("Palette");
        Brush(Art(ItemKind.Normal, ColorKind.Violet3));
        Do("cell 4 2");
        // Copy, add a section, switch to section 1 and paste. Painting section 1 afterwards leaves
        // section 0 unchanged, so the paste copied the cells.
        Do("click Copy");
        Do("click +");
        Do("click 1");
        Do("click Paste");
        List<Section> sections = EditorHost.Level.sections;
        Assert.Equal(2, sections.Count);
        Assert.Equal(ColorKind.Violet3, sections[1].rows[2].cells[4].startColor);
        Brush(Art(ItemKind.Normal, ColorKind.Green0));
        Do("cell 4 2");
        Assert.Equal(ColorKind.Violet3, sections[0].rows[2].cells[4].startColor);
        Assert.Equal(ColorKind.Green0, sections[1].rows[2].cells[4].startColor);
        NoErrors();
    }
}
