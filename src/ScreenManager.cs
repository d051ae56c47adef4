using UnityEngine;

/// <summary>
/// Watches the screen size and resizes the GUI and then its listener whenever it changes.
/// </summary>
public class ScreenManager : MonoBehaviour
{
	public OnScreenSizeChange onScreenSizeChanged;

	private int width;
	private int height;

	private void Awake()
	{
		GuiBase.screenManager = this;
		width = Screen.width;
		height = Screen.height;
	}

	private void Update()
	{
		if (Screen.width != width || Screen.height != height)
		{
			ResizeScreen();
		}
	}

	public void ResizeScreen()
	{
		width = Screen.width;
		height = Screen.height;
		GuiBase.UpdateResizeKoef();
		if (onScreenSizeChanged != null)
		{
			onScreenSizeChanged();
		}
	}
}
