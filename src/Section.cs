/*
 * A serializable board section: its size, window offset, colour count, quad mode, rows, gates and
 * its own item generators. DeserializeJson builds a new Section from a JsonObject, and
 * SerializeJson writes one back. SerializeJson leaves out zero numbers and a false quadMode.
 * Nested lists are read and written through Utils.ReadList and Utils.WriteList, using the element
 * types' own JSON methods.
 */
using System;
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// One board of a level. The visible window starts at offsetX, offsetY in rows; numberOfColors 0
/// uses the level's value, and a non-empty itemGenerator replaces the level's.
/// </summary>
[Serializable]
public class Section {
    public int numberOfRows;
    public int numberOfColumns;
    public int offsetX;
    public int offsetY;
    public int numberOfColors;
    public bool quadMode;
    public List<Row> rows = new List<Row>();
    public List<Gate> gate = new List<Gate>();
    public List<ItemGeneratorConfig> itemGenerator = new List<ItemGeneratorConfig>();

    /// <summary>
    /// DeserializeJson starts from this constructor, so the list fields begin empty before each one
    /// is replaced.
    /// </summary>
    public Section() {
    }

    public static Section Deserialize(string s) {
        return DeserializeJson(JsonObject.Parse(s));
    }

    /// <summary>
    /// Missing numbers read as zero and missing lists as empty lists.
    /// </summary>
    public static Section DeserializeJson(JsonObject source) {
        if (source == null) {
            // A null source gives null rather than an empty section. This differs from
            // LevelConfig.DeserializeJson, which returns and changes nothing.
            return null;
        }

        Section section = new Section();
        section.numberOfRows = (int)source.GetLong("numberOfRows");
        section.numberOfColumns = (int)source.GetLong("numberOfColumns");
        section.offsetX = (int)source.GetLong("offsetX");
        section.offsetY = (int)source.GetLong("offsetY");
        section.numberOfColors = (int)source.GetLong("numberOfColors");
        section.quadMode = source.GetBoolean("quadMode");
        section.rows = Utils.ReadList(source.GetArray("rows"), Row.DeserializeJson);
        section.gate = Utils.ReadList(source.GetArray("gate"), Gate.DeserializeJson);
        section.itemGenerator = Utils.ReadList(source.GetArray("itemGenerator"), ItemGeneratorConfig.DeserializeJson);
        return section;
    }

    public string Serialize() {
        return SerializeJson().ToString();
    }

    public JsonObject SerializeJson() {
        JsonObject target = new JsonObject();
        // The "_t" tag names the type in the output, as LevelConfig does. DeserializeJson does not
        // read it.
        target.Add("_t", "Section");

        if (numberOfRows != 0)
            target.Add("numberOfRows", (long)numberOfRows);

        if (numberOfColumns != 0)
            target.Add("numberOfColumns", (long)numberOfColumns);

        if (offsetX != 0)
            target.Add("offsetX", (long)offsetX);

        if (offsetY != 0)
            target.Add("offsetY", (long)offsetY);

        if (numberOfColors != 0)
            target.Add("numberOfColors", (long)numberOfColors);

        // quadMode is written only when it is true, so a section without quad mode has no key for
        // it.
        if (quadMode)
            target.Add("quadMode", quadMode);

        // A null list writes no key at all. An empty list is still written.
        if (rows != null)
            target.Add("rows", Utils.WriteList(rows, r => r.SerializeJson()));

        if (gate != null)
            target.Add("gate", Utils.WriteList(gate, g => g.SerializeJson()));

        if (itemGenerator != null)
            target.Add("itemGenerator", Utils.WriteList(itemGenerator, g => g.SerializeJson()));

        return target;
    }
}
