/*
 * Serializable holder for one prefab. PrefabLibrary.Add reads its IngamePopup component.
 */
using System;
using UnityEngine;

[Serializable]
public class PrefabConfig
{
	public GameObject prefab;
}
