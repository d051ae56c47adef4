using System;
using System.Collections.Generic;
using UnityEngine;

public static class UIUtils
{
	class Timer
	{
		public Action action;
		public float due;
		public string key;
		public bool whilePopups;
	}

	/// <summary>
	/// Checks the timers every frame. It lives in the scene, so a scene load ends its timers.
	/// </summary>
	class Host : MonoBehaviour
	{
		internal List<Timer> timers = new List<Timer>();

		void Update()
		{
			foreach (Timer timer in timers.ToArray())
			{
				if (Time.time >= timer.due && (timer.whilePopups || !IngamePopup.PopupsShown()))
				{
					timers.Remove(timer);
					timer.action();
				}
			}
		}
	}

	static Host host;

	/// <summary>
	/// Runs the action after that many milliseconds of game time, on a later frame, never at once.
	/// replace drops a timer still pending under the same key; with whilePopups false the action
	/// also waits until no popup is open.
	/// </summary>
	public static void SetTimeout(Action action, int milliseconds, string key, bool replace = false, bool whilePopups = true)
	{
		if (host == null)
		{
			host = new GameObject("UIUtils").AddComponent<Host>();
		}
		if (replace)
		{
			host.timers.RemoveAll(t => t.key == key);
		}
		host.timers.Add(new Timer { action = action, due = Time.time + milliseconds / 1000f, key = key, whilePopups = whilePopups });
	}
}
