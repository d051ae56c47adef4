// Stand-in for NGUI (Tasharen's UI plug-in for Unity): a callback kept in a list (a button's onClick, a tween's onFinished).
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	private readonly Callback callback;

	private EventDelegate(Callback call)
	{
		callback = call;
	}

	/// <summary>Clears the list and leaves only this callback in it.</summary>
	public static void Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		list.Add(new EventDelegate(callback));
	}

	/// <summary>Runs every callback; a callback may change the list meanwhile.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate del in list.ToArray())
			del.callback();
	}
}
