/*
 * Base behaviour for content sitting in a board cell. ManualStart binds it to its cell and kind
 * and adds touch handling. Kill detaches it from the cell, awards score and destroys the object
 * through an overridable hook, and subclasses supply movement, clearing and neighbour reactions.
 */
using UnityEngine;

public abstract class CellContent : MonoBehaviour {
    private static int nameIndex;

    internal Cell cell;
    private CellKind kind;

    public virtual void ManualStart(Cell cell1, CellKind kind1) {
        // A static counter grows with every started instance, so two contents in the same cell
        // still get distinct names.
        name = string.Format("{0} ({1}x{2}){3}", GetType().Name, cell1.column, cell1.row, nameIndex++);

        cell = cell1;
        kind = kind1;

        gameObject.AddComponent<CellContentTouch>();
    }

    public abstract bool CanMove();
    public abstract void OnNeighbourKilled();
    public abstract void ClearContent();
    public abstract int GetNeighbourEstimatedScore();

    public virtual GameObject GetKillParticles() {
        return GamePrefabs.instance.jellyParticles;
    }

    public virtual AudioClip GetKillSound() {
        return SoundFxManager.instance.JellyDestoryed;
    }

    /// <summary>
    /// The cell reference is cleared before scoring, and destruction goes through DestroyGameObject
    /// so that subclasses can delay it.
    /// </summary>
    public virtual void Kill() {
        cell.content = null;
        The.gameLogic.AddScoreNoMult(ScoresSetup.GetContentScores(GetCellKind()), gameObject, ColorKind.Random);
        DestroyGameObject();
    }

    public virtual void DestroyGameObject() {
        Destroy(gameObject);
    }

    public CellKind GetCellKind() {
        return kind;
    }

    public virtual int GetEstimatedScore() {
        CellKind cellKind = GetCellKind();
        switch (cellKind) {
            case CellKind.Normal:
                return 0;
            case CellKind.JellyToy:
                return 1000;
            case CellKind.JellyToy2:
                return 2000;
            default:
                return ScoresSetup.GetContentScores(cellKind);
        }
    }
}
