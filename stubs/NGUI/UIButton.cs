// Stand-in for NGUI (Tasharen's UI plug-in for Unity): a button that runs its onClick delegates when it gets the OnClick message.
using System.Collections.Generic;

public class UIButton : UnityEngine.MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>A disabled button ignores clicks.</summary>
	public bool isEnabled
	{
		get { return enabled; }
		set { enabled = value; }
	}

	void OnClick()
	{
		if (isEnabled)
			EventDelegate.Execute(onClick);
	}
}
