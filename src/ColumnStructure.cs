/*
 * Serializable column holding a list of cell configurations.
 */
using System;
using System.Collections.Generic;


[Serializable]
public class ColumnStructure {
    public List<CellConfig> cells;
}
