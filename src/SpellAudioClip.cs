/*
 * Serializable pair of a spell kind and the audio clip for it.
 */
using UnityEngine;

[System.Serializable]
public class SpellAudioClip
{
	public SpellKind spell;
	public AudioClip clip;
}
