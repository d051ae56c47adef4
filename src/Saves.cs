using System;

public static class Saves
{
	public static void CheckProgress() { throw new NotImplementedException(); }
	public static Progress LoadSaveOrCreateNew() { throw new NotImplementedException(); }
}
