public static class LevelConfigBoard {
    /// <summary>
    /// A fresh cell on every call, so rows never share one.
    /// </summary>
    public static CellConfig GetDefaultCell() {
        CellConfig cell = new CellConfig();
        cell.SetDefault();
        return cell;
    }
}
