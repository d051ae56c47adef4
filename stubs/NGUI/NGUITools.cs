// Stand-in for NGUI (Tasharen's UI plug-in for Unity): helpers for building and showing UI objects.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Copies the prefab under the parent (or at the top level when parent is null), keeping the prefab's local position and scale.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
			go.SetActive(state);
	}
}
