/*
 * A board-edge gate stored as a side, a coordinate along that side and a section, with JSON
 * reading and writing. GetShiftedCoords turns it into the grid position just outside the board,
 * and FitCoords checks a given position against that result.
 */
using System;
using Boomlagoon.JSON;
using UnityEngine;

[Serializable]
public class Gate {
    public int coord;
    public int section;
    public GateSide side;
    
    public static Gate Deserialize(string s) {
        return DeserializeJson(JsonObject.Parse(s));
    }

    public static Gate DeserializeJson(JsonObject source) {
        if (source == null) {
            return null;
        }

        Gate gate = new Gate();
        gate.coord = (int)source.GetLong("coord");
        gate.section = (int)source.GetLong("section");
        // Up is kept when the side key is empty or cannot be parsed; the parse error is only
        // logged.
        gate.side = GateSide.Up;

        try {
            string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("side"));
            
            if (val != string.Empty)
                gate.side = (GateSide)Enum.Parse(typeof(GateSide), val);
        }
        catch (Exception e) {
            Debug.LogError("Enum parse error " + e);
        }
        

        return gate;
    }

    public string Serialize() {
        return SerializeJson().ToString();
    }

    public JsonObject SerializeJson() {
        JsonObject target = new JsonObject();
        target.Add("_t", "Gate");

        // A zero coord or section is left out of the JSON entirely.
        if (coord != 0)
            target.Add("coord", (long)(coord));

        if (section != 0)
            target.Add("section", (long)(section));

        target.Add("side", Utils.EncodeNonAsciiCharacters(side.ToString()));
        return target;
    }

    public bool FitCoords(int width, int height, int x, int y) {
        int gx, gy;
        GetShiftedCoords(width, height, out gx, out gy);

        return x == gx && y == gy;
    }

    /// <summary>
    /// Example with width 8 and height 10: Right with coord 3 gives (8, 3), one column past the
    /// last index 7, while Up gives a row of -1, just above row 0.
    /// </summary>
    public void GetShiftedCoords(int width, int height, out int x1, out int y1) {
        switch (side) {
            case GateSide.Up:
                x1 = coord;
                y1 = -1;
                break;
            case GateSide.Right:
                x1 = width;
                y1 = coord;
                break;
            case GateSide.Down:
                x1 = coord;
                y1 = height;
                break;
            case GateSide.Left:
                x1 = -1;
                y1 = coord;
                break;
            default:
                // A side outside the four handled values throws here, so FitCoords throws as well.
                throw new ArgumentOutOfRangeException();
        }
    }
}
