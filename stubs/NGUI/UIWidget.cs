// Stand-in for NGUI (Tasharen's UI plug-in for Unity): the base of the drawn widgets, holding their colour and size.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}
}
