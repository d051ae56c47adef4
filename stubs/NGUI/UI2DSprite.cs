// Stand-in for NGUI (Tasharen's UI plug-in for Unity): a widget showing a single texture.
using UnityEngine;

public class UI2DSprite : UIWidget
{
	public Texture2D mainTexture;
}
