using System;
using System.Collections.Generic;
using UnityEngine;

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

	public void ManualAwake()
	{
		instance = this;
	}

	public GameObject GetPrefab(ItemKind kind, ColorKind color, bool anyColor) { throw new NotImplementedException(); }
	public GameObject GetPrefab(CellKind kind, bool anyColor) { throw new NotImplementedException(); }
	public Texture2D GetEditorTexture(ItemKind kind, ColorKind color, bool anyColor) { throw new NotImplementedException(); }
}
