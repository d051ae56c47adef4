using System;

public class BuySpellPopup : IngamePopup
{
	public static void ShowPopup(SpellKind spell, bool a, Action onFinish) { throw new NotImplementedException(); }
}
