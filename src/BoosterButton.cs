using System;
using UnityEngine;

public class BoosterButton : MonoBehaviour
{
	public static void UpdateAllButtons() { throw new NotImplementedException(); }
	public static void AnimateBoosterButton(SpellKind spell) { throw new NotImplementedException(); }
	public static void DisableAllButtons() { throw new NotImplementedException(); }
	public static void SetBoosterState(SpellKind spell, bool armed) { throw new NotImplementedException(); }
	public static void SetBoosterProgress(SpellKind spell, float progress) { throw new NotImplementedException(); }
}
