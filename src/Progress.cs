using System;

public class Progress
{
	public static Progress CreateDefaultSave() { throw new NotImplementedException(); }
}
