/*
 * Toy jelly that counts a Toy target when cleared and fades out before its object is destroyed.
 */
using UnityEngine;

public class JellyToy : Jelly {
    private const float killDuration = 1.0f;

    public override void ClearContent() {
        The.gameLogic.AddTargetItem(ItemKind.Toy);
        base.ClearContent();
    }

    public override GameObject GetKillParticles() {
        return GamePrefabs.instance.jellyToyParticles;
    }

    public override AudioClip GetKillSound() {
        return SoundFxManager.instance.JellyToyDestoryed;
    }

    public override void Kill() {
        base.Kill();
        // DestroyGameObject delays destruction by killDuration, which lets this fade run to the
        // end.
        TweenAlpha.Begin(gameObject, killDuration, 0.0f);
    }

    public override void DestroyGameObject() {
        Destroy(gameObject, killDuration);
    }
}
