/*
 * Serializable settings for one board cell, with JSON reading and writing and some queries on its
 * kind and start item. Reading sets each enum field to a default first and keeps that default when
 * the key is empty or the name fails to parse. Writing always stores the three enum names but
 * leaves out false flags and zero lives.
 */
using System;
using Boomlagoon.JSON;
using UnityEngine;

[Serializable]
public class CellConfig {
    public const int ColorOffset = 1;

    public bool isAvalable = true;
    public bool isPassable;
    public ItemKind startItem;
    public ColorKind startColor;
    public CellKind cellKind;
    public bool cage;
    public bool collector;
    public int lives;

    public CellConfig() {
    }
    public static CellConfig Deserialize(string s) {
        return DeserializeJson(JsonObject.Parse(s));
    }

    public static CellConfig DeserializeJson(JsonObject source) {
        if (source == null) {
            return null;
        }

        CellConfig cf = new CellConfig();

        // These reads overwrite the field initializer's true for isAvalable, so its value comes
        // only from the JSON.
        cf.isAvalable = source.GetBoolean("isAvalable");
        cf.isPassable = source.GetBoolean("isPassable");
        cf.startItem = ItemKind.None;

        // Names pass through the non-ASCII decoding that matches the encoding in SerializeJson. An
        // unknown or differently cased name makes Enum.Parse throw; the exception is logged and
        // the default None stays.
        try {
            string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("startItem"));

            if (val != string.Empty)
                cf.startItem = (ItemKind)Enum.Parse(typeof(ItemKind), val);
        }
        catch (Exception e) {
            Debug.LogError("Enum parse error " + e);
        }

        cf.startColor = ColorKind.Random;
        try {
            string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("startColor"));

            if (val != string.Empty)
                cf.startColor = (ColorKind)Enum.Parse(typeof(ColorKind), val);
        }
        catch (Exception e) {
            Debug.LogError("Enum parse error " + e);
        }

        cf.cellKind = CellKind.Normal;
        try {
            string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("cellKind"));

            if (val != string.Empty)
                cf.cellKind = (CellKind)Enum.Parse(typeof(CellKind), val);
        }
        catch (Exception e) {
            Debug.LogError("Enum parse error " + e);
        }
        
        cf.cage = source.GetBoolean("cage");
        cf.collector = source.GetBoolean("collector");
        cf.lives = (int)source.GetLong("lives");

        return cf;
    }

    public string Serialize() {
        return SerializeJson().ToString();
    }

    public JsonObject SerializeJson() {
        JsonObject target = new JsonObject();
        
        target.Add("_t", "CellConfig");

        if (isAvalable)
            target.Add("isAvalable", isAvalable);

        if (isPassable)
            target.Add("isPassable", isPassable);

        target.Add("startItem", Utils.EncodeNonAsciiCharacters(startItem.ToString()));
        target.Add("startColor", Utils.EncodeNonAsciiCharacters(startColor.ToString()));
        target.Add("cellKind", Utils.EncodeNonAsciiCharacters(cellKind.ToString()));

        if (cage)
            target.Add("cage", cage);

        if (collector)
            target.Add("collector", collector);

        if (lives != 0)
            target.Add("lives", (long)lives);

        return target;
    }

    //---------------

    public bool IsCellOverCandy() {
        return cellKind == CellKind.Jelly3 ||
               cellKind == CellKind.Jelly4 ||
               cellKind == CellKind.Chocolate;
    }

    public bool IsJellyOverCandy() {
        return cellKind == CellKind.MovingJelly;
    }

    //------------------
    public bool TeleportEnabled() {
        return false;
    }

    /// <summary>
    /// Resets the contents but keeps the cell's shape: any kind other than Normal becomes Jelly, so
    /// Chocolate turns into Jelly. Availability, passability and lives are left as they are.
    /// </summary>
    public void Clear() {
        collector = false;
        cage = false;

        if (cellKind != CellKind.Normal)
            cellKind = CellKind.Jelly;

        startItem = ItemKind.None;
        startColor = ColorKind.Random;
    }

    public void SetDefault() {
        isAvalable = true;
        cellKind = CellKind.Jelly;
        startItem = ItemKind.Normal;
        startColor = ColorKind.Random;
    }

    /// <summary>
    /// A cell fits a goal when it is available and either starts with the target item in a matching
    /// colour, where a target colour of 0 matches any colour, or is a toy jelly while the target is
    /// Toy. Example: an available JellyToy cell fits a Toy target whatever its start item.
    /// </summary>
    public bool Fit(ItemCount target) {
        return isAvalable &&
               ((startItem == target.ItemKind && (target.Color == startColor || target.Color == 0)) ||
                ((cellKind == CellKind.JellyToy || cellKind == CellKind.JellyToy2) && target.ItemKind == ItemKind.Toy));
    }
}
