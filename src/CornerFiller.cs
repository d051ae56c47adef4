using System;
using UnityEngine;

[Serializable]
public class CornerFiller
{
	public void FillCorners(int columns, int rows, Func<int, int, bool> isFilled, Action<int, int, GameObject> place) { throw new NotImplementedException(); }
}
