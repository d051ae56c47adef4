using UnityEngine;

public static class Music
{
	internal static MusicTrackKind track;

	/// <summary>
	/// Switches to the track; asking for the one already playing changes nothing.
	/// </summary>
	public static void Play(MusicTrackKind newTrack, bool loop = true)
	{
		if (newTrack != track)
		{
			track = newTrack;
			Debug.Log("Music: " + newTrack + (loop ? " (loop)" : string.Empty));
		}
	}
}
