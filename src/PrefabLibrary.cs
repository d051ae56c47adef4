using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The popup prefabs, found by the type of their IngamePopup component.
/// </summary>
public static class PrefabLibrary
{
	static Dictionary<Type, IngamePopup> popups = new Dictionary<Type, IngamePopup>();

	public static void Add(List<PrefabConfig> configs)
	{
		foreach (PrefabConfig config in configs)
		{
			IngamePopup popup = config.prefab.GetComponent<IngamePopup>();
			popups[popup.GetType()] = popup;
		}
	}

	/// <summary>
	/// Null when no live prefab of that type was added.
	/// </summary>
	public static IngamePopup GetPopup(Type popupType, bool logIfMissing = true)
	{
		IngamePopup popup;
		if (popups.TryGetValue(popupType, out popup) && popup != null)
		{
			return popup;
		}
		if (logIfMissing)
		{
			Debug.LogError("No prefab for popup " + popupType.Name);
		}
		return null;
	}
}
