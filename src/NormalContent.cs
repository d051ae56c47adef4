/*
 * Content for normal cells: movable and worth no score. Clearing does nothing, and Kill only logs
 * an error, leaving the content in place.
 */
using UnityEngine;

public class NormalContent : CellContent {
    public override bool CanMove() {
        return true;
    }

    public override void OnNeighbourKilled() {
    }

    public override void ClearContent() {
    }

    public override int GetEstimatedScore() {
        return 0;
    }

    public override int GetNeighbourEstimatedScore() {
        return 0;
    }

    public override void Kill() {
        Debug.LogError("Try to kill Normal Content");
    }
}
