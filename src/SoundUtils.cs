using System;
using UnityEngine;

public static class SoundUtils
{
	public static void PlaySound(AudioClip clip, float volume = 1) { throw new NotImplementedException(); }
	public static void PlaySound(AudioClip[] clips, float volume) { throw new NotImplementedException(); }
}
