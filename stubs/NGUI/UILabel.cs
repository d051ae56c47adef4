// Stand-in for NGUI (Tasharen's UI plug-in for Unity): a text widget.
public class UILabel : UIWidget
{
	public string text = "";
}
