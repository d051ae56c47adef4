using System;

public static class Integration
{
	public static void Init() { throw new NotImplementedException(); }
}
