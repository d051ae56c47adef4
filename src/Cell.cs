using System;
using UnityEngine;

public class Cell
{
	public static float height = 1;

	internal int column;
	internal int row;
	internal CellConfig cellConfig;
	internal bool IsGenerator;
	internal CandyObject candy;
	internal CellContent content;

	public Cell(int column, int row)
	{
		this.column = column;
		this.row = row;
		cellConfig = The.gameLogic.GetCellConfig(column, row);
	}

	public Vector3 localPosition
	{
		get { return GetTargetPosition(column, row); }
	}

	public static Vector3 GetTargetPosition(float x, float y)
	{
		return new Vector3(x, -y * height, 0);
	}

	public void Disable() { throw new NotImplementedException(); }
	public void FillNeighbours() { throw new NotImplementedException(); }
	public bool CanFill() { throw new NotImplementedException(); }
	public void FillCandy(int? spawnRow, ItemKind kind, ColorKind? color, bool initial = false, CellConfig config = null) { throw new NotImplementedException(); }
	public bool CanPassWater() { throw new NotImplementedException(); }
	public bool CanShuffle() { throw new NotImplementedException(); }
	public void AddNormalCandy() { throw new NotImplementedException(); }
	public bool IsVisible() { throw new NotImplementedException(); }
	public bool ActivateKiller() { throw new NotImplementedException(); }
	public bool CanMove() { throw new NotImplementedException(); }
	public void OnNeighbourKilled() { throw new NotImplementedException(); }
	public void ClearContent() { throw new NotImplementedException(); }
	public void AddContent(CellKind kind) { throw new NotImplementedException(); }
}
