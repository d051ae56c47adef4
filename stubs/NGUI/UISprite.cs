// Stand-in for NGUI (Tasharen's UI plug-in for Unity): a widget showing a sprite of an atlas by name.
public class UISprite : UIWidget
{
	public string spriteName;
}
