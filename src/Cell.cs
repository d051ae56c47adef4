using System.Collections.Generic;
using UnityEngine;

public class Cell
{
	public static float height = 1;

	/// <summary>
	/// What a double layer turns into once cleared.
	/// </summary>
	private static readonly Dictionary<CellKind, CellKind> layerBelow = new Dictionary<CellKind, CellKind>
	{
		{ CellKind.JellyDouble, CellKind.Jelly },
		{ CellKind.JellyToy2, CellKind.JellyToy },
		{ CellKind.Gold1JellyDouble, CellKind.Gold1Jelly },
		{ CellKind.Gold2JellyDouble, CellKind.Gold2Jelly },
		{ CellKind.Gold3JellyDouble, CellKind.Gold3Jelly },
	};

	internal int column;
	internal int row;
	internal CellConfig cellConfig;
	internal bool IsGenerator;
	internal CandyObject candy;
	internal CellContent content;
	/// <summary>
	/// The cell a candy here falls to, and the one falling into this cell.
	/// </summary>
	internal Cell down;
	internal Cell up;

	public Cell(int column, int row)
	{
		this.column = column;
		this.row = row;
		cellConfig = The.gameLogic.GetCellConfig(column, row);
		if (cellConfig.isAvalable)
		{
			AddContent(cellConfig.cellKind);
		}
	}

	public Vector3 localPosition
	{
		get { return GetTargetPosition(column, row); }
	}

	public static Vector3 GetTargetPosition(float x, float y)
	{
		return new Vector3(x, -y * height, 0);
	}

	/// <summary>
	/// Takes the cell's candy and content off the board when its section is left.
	/// </summary>
	public void Disable()
	{
		if (candy != null)
		{
			candy.KillSilent(true);
		}

		if (content != null)
		{
			Object.Destroy(content.gameObject);
			content = null;
		}
	}

	/// <summary>
	/// Links the next available cell below, falling through unavailable passable ones.
	/// </summary>
	public void FillNeighbours()
	{
		for (int y = row + 1; y < The.section.numberOfRows && cellConfig.isAvalable; y++)
		{
			Cell below = The.gameLogic.GetCell(column, y);
			if (below.cellConfig.isAvalable)
			{
				down = below;
				below.up = this;
				return;
			}

			if (!below.cellConfig.isPassable)
			{
				return;
			}
		}
	}

	/// <summary>
	/// Whether a straight fall can still fill this cell: it is a generator, or the cell above holds
	/// a candy that falls or is fed itself.
	/// </summary>
	internal bool IsFed()
	{
		return IsGenerator || up != null && (up.candy != null ? up.candy.CanFallDown() : up.IsFed());
	}

	public bool CanFill()
	{
		return cellConfig.isAvalable && cellConfig.startItem != ItemKind.None;
	}

	/// <summary>
	/// A new candy of the kind: in place, or from row spawnRow falling to this cell. Coloured kinds
	/// without a colour get a random one (a harvest one of its art's); a start cell's config gives
	/// it its cage and lives.
	/// </summary>
	public void FillCandy(int? spawnRow, ItemKind kind, ColorKind? color, bool initial = false, CellConfig config = null)
	{
		ColorKind c = color ?? ColorKind.Random;
		if (c == ColorKind.Random && CandyHelper.HasColor(kind))
		{
			c = kind == ItemKind.Harvest ? The.gameLogic.GetRandomHarvestColor() : The.gameLogic.GetRandomColor();
		}

		GameObject go = The.gameLogic.AddChild(GamePrefabs.instance.GetPrefab(kind, c, true), spawnRow == null ? localPosition : GetTargetPosition(column, spawnRow.Value));
		if (go != null)
		{
			CandyObject newCandy = go.GetComponent<CandyObject>();
			newCandy.SetCell(this, spawnRow == null ? null : (System.Action)SoundFxManager.instance.PlayCandyDropSound, false, true);
			if (config != null)
			{
				newCandy.Init(config);
			}

			The.gameLogic.OnCreateCandy(newCandy);
		}
	}

	public bool CanPassWater()
	{
		return cellConfig.isAvalable || cellConfig.isPassable;
	}

	public bool CanShuffle()
	{
		return candy != null && !candy.IsLocked() && candy.CanJoinChain() && !CandyHelper.IsMultiCellCandy(candy.GetKind());
	}

	public void AddNormalCandy()
	{
		FillCandy(null, ItemKind.Normal, null);
	}

	public bool IsVisible()
	{
		return row >= The.gameLogic.minVisibleRow && row <= The.gameLogic.maxVisibleRow;
	}

	public bool ActivateKiller()
	{
		return candy != null && candy.Activate(1, BurnKind.Splash);
	}

	public bool CanMove()
	{
		return content == null || content.CanMove();
	}

	public void OnNeighbourKilled()
	{
		if (content != null)
		{
			content.OnNeighbourKilled();
		}
	}

	public void ClearContent()
	{
		if (content != null)
		{
			content.ClearContent();
		}
	}

	/// <summary>
	/// Lays the content prefab of the kind on the cell; a double layer remembers its layer below.
	/// </summary>
	public void AddContent(CellKind kind)
	{
		GameObject go = The.gameLogic.AddChild(GamePrefabs.instance.GetPrefab(kind, false), localPosition);
		if (go == null)
		{
			return;
		}

		content = go.GetComponent<CellContent>();
		Jelly2 layered = content as Jelly2;
		if (layered != null)
		{
			layered.ManualStart(this, kind, layerBelow[kind]);
		}
		else
		{
			content.ManualStart(this, kind);
		}
	}
}
