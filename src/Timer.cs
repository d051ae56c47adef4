using UnityEngine;

/// <summary>
/// Counts seconds of game time; a default Timer is already ended.
/// </summary>
public class Timer
{
	private readonly float endTime;

	public Timer() { }

	public Timer(int seconds)
	{
		endTime = Time.time + seconds;
	}

	public bool IsEnded()
	{
		return Time.time >= endTime;
	}
}
