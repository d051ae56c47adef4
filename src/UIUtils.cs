using System;

public static class UIUtils
{
	public static void SetTimeout(Action action, int milliseconds, string key, bool replace = true, bool realTime = false) { throw new NotImplementedException(); }
}
