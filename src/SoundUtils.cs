/*
 * Plays a clip once at the world origin, or one random clip of an array; a null or empty array
 * plays nothing.
 */
using UnityEngine;

public static class SoundUtils
{
	/// <summary>
	/// A missing clip plays nothing.
	/// </summary>
	public static void PlaySound(AudioClip clip, float volume = 1)
	{
		if (clip != null)
		{
			AudioSource.PlayClipAtPoint(clip, Vector3.zero, volume);
		}
	}

	public static void PlaySound(AudioClip[] clips, float volume)
	{
		if (clips != null && clips.Length > 0)
		{
			PlaySound(clips.GetRandomArrayElement(), volume);
		}
	}
}
