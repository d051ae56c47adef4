using System;

public class Balloon : BaseColorCandy
{
	public override ItemKind GetKind() { return ItemKind.Balloon; }

	public static void ActivateCandiesWithColor(ColorKind color) { throw new NotImplementedException(); }
}
