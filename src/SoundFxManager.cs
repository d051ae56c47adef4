/*
 * MonoBehaviour holding inspector-assigned sound clips and exposing the last awakened instance
 * through a static field. Booster and cell-kind sounds are found by linear search in lists,
 * falling back to a default clip for boosters and to null for unmatched cell kinds. Playback goes
 * through SoundUtils.PlaySound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable so the Unity inspector can edit list entries pairing a cell kind with a clip.
/// </summary>
[Serializable]
public class CellKindAudioClip
{
    public CellKind kind;
    public AudioClip clip;
}

public class SoundFxManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so each new instance overwrites it, and it stays null until some instance has
    /// awoken.
    /// </summary>
    internal static SoundFxManager instance;
    public AudioClip Win;
    public AudioClip GameFailed;
    public AudioClip JellyDestoryed;
    public AudioClip JellyToyDestoryed;
    public AudioClip HarvestCollected;
    public AudioClip StartGame;
    public AudioClip Shuffle;
    public AudioClip[] objectFall;
    public AudioClip BoosterSelected;
    public AudioClip destroyOfNormalCandy;
    public AudioClip destroyOfQuadCandy;
    public AudioClip destroyOfBalloon;
    public AudioClip destroyOfCage;
    public AudioClip destroyOfCremeCandy;

    public AudioClip collectedAnimal;
    public AudioClip collectedToy;

    public AudioClip collectedGold1;
    public AudioClip collectedGold2;
    public AudioClip collectedGold3;

    public AudioClip gold3CremeDouble;
    public AudioClip gold2CremeDouble;
    public AudioClip gold1CremeDouble;

    public AudioClip cremeDouble;

    public AudioClip collectedLaser;

    public AudioClip collectedKey;
    public AudioClip LockOpened;

    /// <summary>
    /// Searched in order by PlaySpell; the first entry whose spell matches wins.
    /// </summary>
    public List<SpellAudioClip> activateBooster;
    public AudioClip activateBoosterDefault;
    public AudioClip[] waterStartToFlow;
    public AudioClip BombBoosterIsFull;
    public AudioClip bombBoosterFillingIn;
    public AudioClip wrongClick;

    /// <summary>
    /// Searched in order by GetJellySound; entries after the first match for a kind are never
    /// reached.
    /// </summary>
    public List<CellKindAudioClip> cellKill;


    private void Awake()
    {
        instance = this;
    }

    public void PlayCandyDropSound()
    {
        SoundUtils.PlaySound(objectFall, 1);
    }

    public void PlaySpawn()
    {
    }

    /// <summary>
    /// Plays the first matching booster clip, otherwise activateBoosterDefault; an empty list goes
    /// straight to the default.
    /// </summary>
    public void PlaySpell(SpellKind spellKind)
    {
        foreach (SpellAudioClip labeledSound in activateBooster)
            if (labeledSound.spell == spellKind)
            {
                SoundUtils.PlaySound(labeledSound.clip, 1);
                return;
            }
        SoundUtils.PlaySound(activateBoosterDefault, 1);
    }
    
    /// <summary>
    /// Returns the first clip whose kind equals the argument, or null when none matches, so callers
    /// must handle null.
    /// </summary>
    public AudioClip GetJellySound(CellKind getCellKind)
    {
        foreach (CellKindAudioClip avp in cellKill)
            if (avp.kind == getCellKind)
                return avp.clip;
        return null;
    }
}
