/// <summary>
/// Movable jelly that ignores neighbour kills and is killed outright when its content is cleared.
/// </summary>
public class Jelly : AbstractJelly {
    public override void OnNeighbourKilled() {
    }

    public override void ClearContent() {
        Kill();
    }

    public override int GetNeighbourEstimatedScore() {
        return 0;
    }

    public override bool CanMove() {
        return true;
    }
}
