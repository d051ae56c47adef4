/*
 * Jelly cell content that keeps the game's jelly count in step: starting one adds to it, and
 * killing one plays its kind's sound, spawns particles and subtracts.
 */
using UnityEngine;

public abstract class AbstractJelly : CellContent {
    public override void ManualStart(Cell cell1, CellKind kind1) {
        base.ManualStart(cell1, kind1);
        The.gameLogic.TotalNoOfJellies++;
    }

    public override void Kill() {
        SoundUtils.PlaySound(GetKillSound(), 1);
        The.gameLogic.TotalNoOfJellies--;
        Instantiate(GetKillParticles(), transform.position, Quaternion.identity);
        base.Kill();
    }

    public override AudioClip GetKillSound() {
        return SoundFxManager.instance.GetJellySound(GetCellKind());
    }
}
