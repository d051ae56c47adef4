// Stand-in for NGUI (Tasharen's UI plug-in for Unity): the root of a UI hierarchy, with the virtual screen size the UI is laid out for.
public class UIRoot : UnityEngine.MonoBehaviour
{
	public int manualWidth = 1024;
	public int manualHeight = 768;
}
