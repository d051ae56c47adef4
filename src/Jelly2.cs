/*
 * Jelly that becomes another kind when cleared: it is killed first, and then its cell receives new
 * content of the kind stored at start.
 */
using UnityEngine;

public class Jelly2 : AbstractJelly {
    private CellKind transformToKind;

    /// <summary>
    /// When only the two-argument ManualStart is called, transformToKind keeps the enum default.
    /// </summary>
    public void ManualStart(Cell cell1, CellKind kind1, CellKind transformToKind1) {
        transformToKind = transformToKind1;
        base.ManualStart(cell1, kind1);
    }

    public override void OnNeighbourKilled() {
    }

    public override void ClearContent() {
        Kill();

        cell.AddContent(transformToKind);
    }

    public override int GetNeighbourEstimatedScore() {
        return 0;
    }

    public override bool CanMove() {
        return true;
    }
}
