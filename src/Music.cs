using System;

public static class Music
{
	public static void Play(MusicTrackKind track, bool loop = true) { throw new NotImplementedException(); }
}
