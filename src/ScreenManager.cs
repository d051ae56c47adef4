using System;
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
	public OnScreenSizeChange onScreenSizeChanged;

	public void ResizeScreen() { throw new NotImplementedException(); }
}
