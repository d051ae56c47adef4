using System;
using UnityEngine;

public class GameGuiJelly : MonoBehaviour
{
	internal static GameGuiJelly instance;

	public void SetWinCondition(WinCondition winCondition) { throw new NotImplementedException(); }
	public void Sync() { throw new NotImplementedException(); }
	public void AnimateLabel() { throw new NotImplementedException(); }
	public static void AnimateStar(int blocks, CandyObject candy, Action onArrived) { throw new NotImplementedException(); }
}
