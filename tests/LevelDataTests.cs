/*
 * Checks that level data survives Serialize and Deserialize, and that the JSON readers fall back
 * to defaults on missing keys, unknown enum names and unreadable input. Cell builds a CellConfig
 * whose flags follow from its arguments, so the two cells in the round trip differ in most fields.
 * A third test checks the Utils escape helpers in both directions.
 */
using System.Collections.Generic;
using Xunit;

public class LevelDataTests {
    /// <summary>
    /// isAvalable is false only when lives is 1; cage follows Jelly and collector follows
    /// Chocolate, so the Jelly cell with 2 lives and the Chocolate cell with 1 life differ in all
    /// three flags.
    /// </summary>
    static CellConfig Cell(ItemKind item, ColorKind color, CellKind kind, int lives) {
        CellConfig cell = new CellConfig();
        cell.isAvalable = lives != 1;
        cell.isPassable = true;
        cell.startItem = item;
        cell.startColor = color;
        cell.cellKind = kind;
        cell.cage = kind == CellKind.Jelly;
        cell.collector = kind == CellKind.Chocolate;
        cell.lives = lives;
        return cell;
    }

    [Fact]
    public void SectionSurvivesRoundTrip() {
        Section section = new Section();
        section.numberOfRows = 2;
        section.numberOfColumns = 2;
        section.offsetX = 1;
        section.offsetY = -1;
        section.numberOfColors = 4;
        section.quadMode = true;
        // The null second cell must come back as null, with the row still reporting two cells.
        section.rows.Add(new Row { cells = new List<CellConfig> { Cell(ItemKind.Harvest, ColorKind.Red1, CellKind.Jelly, 2), null } });
        // This row is shorter than the first, so rows of different lengths must survive.
        section.rows.Add(new Row { cells = new List<CellConfig> { Cell(ItemKind.Bomb, ColorKind.Blue5, CellKind.Chocolate, 1) } });
        section.gate.Add(new Gate { coord = 3, section = 1, side = GateSide.Right });
        // A section index of -1 must also round trip.
        section.gate.Add(new Gate { coord = 0, section = -1, side = GateSide.Up });
        // Generated is set to 5 but is expected back as 0, so it is not carried through
        // serialization; Count -1 and Interval 7 are.
        section.itemGenerator.Add(new ItemGeneratorConfig { ItemKind = ItemKind.Diamond, ColorKind = ColorKind.Green0, Count = -1, Interval = 7, Generated = 5 });

        Section copy = Section.Deserialize(section.Serialize());

        Assert.Equal(new[] { 2, 2, 1, -1, 4 }, new[] { copy.numberOfRows, copy.numberOfColumns, copy.offsetX, copy.offsetY, copy.numberOfColors });
        Assert.True(copy.quadMode);
        Assert.Equal(2, copy.rows[0].cells.Count);
        Assert.Null(copy.rows[0].cells[1]);
        // The first cell of each row is compared field by field through object arrays.
        foreach (int r in new[] { 0, 1 }) {
            CellConfig a = section.rows[r].cells[0], b = copy.rows[r].cells[0];
            Assert.Equal(new object[] { a.isAvalable, a.isPassable, a.startItem, a.startColor, a.cellKind, a.cage, a.collector, a.lives },
                         new object[] { b.isAvalable, b.isPassable, b.startItem, b.startColor, b.cellKind, b.cage, b.collector, b.lives });
        }
        Assert.Equal(2, copy.gate.Count);
        for (int i = 0; i < 2; i++)
            Assert.Equal(new object[] { section.gate[i].coord, section.gate[i].section, section.gate[i].side },
                         new object[] { copy.gate[i].coord, copy.gate[i].section, copy.gate[i].side });
        ItemGeneratorConfig g = Assert.Single(copy.itemGenerator);
        Assert.Equal(new object[] { ItemKind.Diamond, ColorKind.Green0, -1, 7, 0 }, new object[] { g.ItemKind, g.ColorKind, g.Count, g.Interval, g.Generated });
    }

    [Fact]
    public void CellAndGateReadMissingKeysAndBadNamesAsDefaults() {
        // An empty object gives every default: both flags false, ItemKind.None, ColorKind.Random,
        // CellKind.Normal, no cage or collector and 0 lives.
        CellConfig empty = CellConfig.Deserialize("{}");
        Assert.Equal(new object[] { false, false, ItemKind.None, ColorKind.Random, CellKind.Normal, false, false, 0 },
                     new object[] { empty.isAvalable, empty.isPassable, empty.startItem, empty.startColor, empty.cellKind, empty.cage, empty.collector, empty.lives });

        // The unknown item name falls back to ItemKind.None, while the valid colour and kind in
        // the same object still parse.
        CellConfig bad = CellConfig.Deserialize("{\"startItem\":\"Nothing\",\"startColor\":\"Red1\",\"cellKind\":\"Jelly\"}");
        Assert.Equal(new object[] { ItemKind.None, ColorKind.Red1, CellKind.Jelly }, new object[] { bad.startItem, bad.startColor, bad.cellKind });

        // An unknown side becomes GateSide.Up, and the missing section reads as 0.
        Gate gate = Gate.Deserialize("{\"side\":\"Sideways\",\"coord\":4}");
        Assert.Equal(new object[] { 4, 0, GateSide.Up }, new object[] { gate.coord, gate.section, gate.side });
        // Unparsable text and null input each give null.
        Assert.Null(Gate.Deserialize("not json"));
        Assert.Null(CellConfig.DeserializeJson(null));
    }

    [Fact]
    public void NonAsciiNameRoundTripsThroughEscapes() {
        string name = "Zoë Łódź 日本";
        string encoded = Utils.EncodeNonAsciiCharacters(name);

        Assert.Equal("Zo\\u00eb \\u0141\\u00f3d\\u017a \\u65e5\\u672c", encoded);
        // Decoding restores the original string, including the CJK chars.
        Assert.Equal(name, Utils.DecodeEncodedNonAsciiCharacters(encoded));
        Assert.Equal("", Utils.DecodeEncodedNonAsciiCharacters(""));
    }
}
