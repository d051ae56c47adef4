using System;

public class Timer
{
	public Timer() { }
	public Timer(int seconds) { throw new NotImplementedException(); }
	public bool IsEnded() { throw new NotImplementedException(); }
}
