/*
 * One row of board cells, read from and written to JSON through CellConfig, with each cell kept at
 * its list position.
 */
using System;
using System.Collections.Generic;
using Boomlagoon.JSON;

[Serializable]
public class Row {
    public List<CellConfig> cells;

    public Row() {
    }

    public Row(int rowNumber, int maxColumnCount) {
        int columnCount = maxColumnCount;
        cells = new List<CellConfig>();
        for (int i = 0; i < columnCount; i++) {
            cells.Add(LevelConfigBoard.GetDefaultCell());
        }
    }

    public static Row Deserialize(string s) {
        return DeserializeJson(JsonObject.Parse(s));
    }

    public static Row DeserializeJson(JsonObject source) {
        if (source == null) {
            return null;
        }

        Row row = new Row();

        //cells
        JSONArray cells = source.GetArray("cells");
        // Without a cells array, row.cells stays null, and SerializeJson then leaves the key out.
        if (cells != null) {
            row.cells = new List<CellConfig>();
            foreach (JSONValue value in cells) {
                // A null cell object yields a null entry, which keeps the positions aligned with
                // columns.
                CellConfig cell = CellConfig.DeserializeJson(value.Obj);
                row.cells.Add(cell);
            }
        }


        return row;
    }

    public string Serialize() {
        return SerializeJson().ToString();
    }

    public JsonObject SerializeJson() {
        JsonObject target = new JsonObject();
        target.Add("_t", "Row");

        if (cells != null) {
            JSONArray array = new JSONArray();

            foreach (CellConfig cell in cells) {
                // Null cells are written as JSON null, so the array keeps the same length and
                // order.
                if (cell != null)
                    array.Add(cell.SerializeJson());
                else
                    array.Add(new JSONValue((JsonObject)null));
            }

            target.Add("cells", array);
        }

        return target;
    }
}
