using System;

public class SpellPopup : IngamePopup
{
	public static void ShowPopup(SpellKind spell, Action onClose, bool a, bool b, bool c) { throw new NotImplementedException(); }
}
