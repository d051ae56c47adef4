using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The prefab (and editor picture) of an item kind in one colour.
/// </summary>
[Serializable]
public class ItemPrefab
{
	public ItemKind kind;
	public ColorKind color;
	public GameObject prefab;
	public Texture2D editorTexture;
}

/// <summary>
/// The content prefab laid on cells of a kind.
/// </summary>
[Serializable]
public class CellPrefab
{
	public CellKind kind;
	public GameObject prefab;
}

public class GamePrefabs : MonoBehaviour
{
	internal static GamePrefabs instance;

	public CornerFiller corners;
	public GameObject inputGate;
	public GameObject outputGate;
	public GameObject gateLock;
	public GameObject rocket;
	public GameObject jellyParticles;
	public GameObject jellyToyParticles;
	public GameObject[] harvest;
	public GameObject[] water;
	public GameObject[] waterWave;
	public GameObject[] waterBig;
	public GameObject cage;
	public GameObject notPassable;
	public GameObject passable;
	public GameObject collector;
	public Texture2D inputGateEditor;
	public Texture2D outputGateEditor;
	public List<ItemPrefab> items = new List<ItemPrefab>();
	public List<CellPrefab> cells = new List<CellPrefab>();

	public void ManualAwake()
	{
		instance = this;
	}

	/// <summary>
	/// The kind in that colour; with anyColor, any colour of the kind when that one is missing.
	/// </summary>
	private ItemPrefab Find(ItemKind kind, ColorKind color, bool anyColor)
	{
		ItemPrefab other = null;
		foreach (ItemPrefab item in items)
		{
			if (item.kind == kind)
			{
				if (item.color == color)
				{
					return item;
				}

				if (anyColor && other == null)
				{
					other = item;
				}
			}
		}

		return other;
	}

	public GameObject GetPrefab(ItemKind kind, ColorKind color, bool anyColor)
	{
		ItemPrefab item = Find(kind, color, anyColor);
		return item == null ? null : item.prefab;
	}

	public GameObject GetPrefab(CellKind kind, bool anyColor)
	{
		foreach (CellPrefab cell in cells)
		{
			if (cell.kind == kind)
			{
				return cell.prefab;
			}
		}

		return null;
	}

	public Texture2D GetEditorTexture(ItemKind kind, ColorKind color, bool anyColor)
	{
		ItemPrefab item = Find(kind, color, anyColor);
		return item == null ? null : item.editorTexture;
	}
}
