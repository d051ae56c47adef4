using System;
using Boomlagoon.JSON;

[Serializable]
public class ItemGeneratorConfig {
    public ItemKind ItemKind;
    public ColorKind ColorKind;
    /// <summary>
    /// How many to make in all; the generator stops once Generated reaches it.
    /// </summary>
    public int Count;
    /// <summary>
    /// One item of this config per Interval generated items; below 1 counts as 1.
    /// </summary>
    public int Interval;

    /// <summary>
    /// Runtime counter, not saved.
    /// </summary>
    [NonSerialized]
    public int Generated;

    public static ItemGeneratorConfig DeserializeJson(JsonObject source) {
        if (source == null) {
            return null;
        }

        ItemGeneratorConfig config = new ItemGeneratorConfig();
        config.ItemKind = Utils.ReadEnum(source, "ItemKind", ItemKind.None);
        config.ColorKind = Utils.ReadEnum(source, "ColorKind", ColorKind.Random);
        config.Count = (int)source.GetLong("Count");
        config.Interval = (int)source.GetLong("Interval");
        return config;
    }

    public JsonObject SerializeJson() {
        JsonObject target = new JsonObject();
        target.Add("_t", "ItemGeneratorConfig");
        target.Add("ItemKind", Utils.EncodeNonAsciiCharacters(ItemKind.ToString()));
        target.Add("ColorKind", Utils.EncodeNonAsciiCharacters(ColorKind.ToString()));

        if (Count != 0)
            target.Add("Count", (long)Count);

        if (Interval != 0)
            target.Add("Interval", (long)Interval);

        return target;
    }
}
