using System;
using Boomlagoon.JSON;

[Serializable]
public class ItemCount {
    public ItemKind ItemKind;
    public ColorKind Color;
    /// <summary>
    /// May be negative: a level target below 0 means as many as the board holds.
    /// </summary>
    public int Count;

    public static ItemCount DeserializeJson(JsonObject source) {
        if (source == null) {
            return null;
        }

        ItemCount ic = new ItemCount();
        ic.ItemKind = Utils.ReadEnum(source, "ItemKind", ItemKind.None);
        ic.Color = Utils.ReadEnum(source, "Color", ColorKind.Random);
        ic.Count = (int)source.GetLong("Count");
        return ic;
    }

    public JsonObject SerializeJson() {
        JsonObject target = new JsonObject();
        target.Add("_t", "ItemCount");
        target.Add("ItemKind", Utils.EncodeNonAsciiCharacters(ItemKind.ToString()));
        target.Add("Color", Utils.EncodeNonAsciiCharacters(Color.ToString()));

        if (Count != 0)
            target.Add("Count", (long)Count);

        return target;
    }

    /// <summary>
    /// No clamp at 0: ShowTargetItems counts down on create and back up on destroy.
    /// </summary>
    public void Decrease() {
        Count--;
    }

    public override string ToString() {
        return Count + "x" + ItemKind + "/" + Color;
    }
}
