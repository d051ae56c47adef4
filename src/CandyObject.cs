using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// An item on a cell. It moves over frames toward its cell's position and is Ready once there.
/// </summary>
public abstract class CandyObject : MonoBehaviour
{
	/// <summary>
	/// Cells per second.
	/// </summary>
	public float speed = 8;

	internal bool Ready = true;
	internal bool hinted;
	private bool burned;
	private Action onArrived;

	public Cell Cell { get; protected set; }

	public abstract ItemKind GetKind();
	public virtual ColorKind GetColor() { return ColorKind.Random; }

	/// <summary>
	/// As CellConfig.Fit: a target colour 0 matches any colour.
	/// </summary>
	public virtual bool Fit(ItemCount target)
	{
		return GetKind() == target.ItemKind && (target.Color == ColorKind.Random || target.Color == GetColor());
	}

	/// <summary>
	/// A burned candy is gone at the end of the frame.
	/// </summary>
	public virtual bool IsLocked()
	{
		return burned;
	}

	public virtual bool IsLockedSoft()
	{
		return !Ready;
	}

	public virtual bool CanFallDown()
	{
		return !burned && Cell != null && Cell.down != null && Cell.down.candy == null;
	}

	public virtual bool CanFallDiagonal()
	{
		return GetDiagonalCell() != null;
	}

	public virtual bool CanPossiblyFallDown()
	{
		return !Ready || CanFallDown() || CanFallDiagonal();
	}

	/// <summary>
	/// A candy on its way may already take its next step.
	/// </summary>
	public virtual bool IsUnlockedAndReadyOnProgress()
	{
		return !IsLocked();
	}

	public virtual bool CheckAndFallDown()
	{
		if (!CanFallDown())
		{
			return false;
		}

		SetCell(Cell.down, null, false, true);
		return true;
	}

	public virtual bool CheckFallDiagonal()
	{
		Cell target = GetDiagonalCell();
		if (target != null)
		{
			SetCell(target, null, true, true);
		}

		return target != null;
	}

	/// <summary>
	/// An empty cell down-left, else down-right, that no straight fall can fill any more.
	/// </summary>
	private Cell GetDiagonalCell()
	{
		for (int dx = -1; dx <= 1 && !burned && Cell != null; dx += 2)
		{
			Cell target = The.gameLogic.GetCell(Cell.column + dx, Cell.row + 1);
			if (target != null && target.cellConfig.isAvalable && target.candy == null && !target.IsFed())
			{
				return target;
			}
		}

		return null;
	}

	/// <summary>
	/// Hooks for kinds that react to the move, the water, other kills or their cage; plain candies don't.
	/// </summary>
	public virtual void CheckBurn() { }
	public virtual void AfterMove() { }
	public virtual void OnWaterFlood() { }
	public virtual void OnSomeCandyKilled() { }
	public virtual void RemoveCage() { }

	public virtual bool ReplaceOnShuffle()
	{
		return false;
	}

	public virtual bool CanExplode()
	{
		return false;
	}

	/// <summary>
	/// Detonates on a coroutine of its own (callers don't start one); only kinds that can explode.
	/// </summary>
	public virtual void BurnCoroutine(bool silent)
	{
		throw new NotSupportedException(GetKind() + " does not explode");
	}

	/// <summary>
	/// The hint: the candy pulses the given number of times until stopped.
	/// </summary>
	public virtual void AnimateIn(int times)
	{
		hinted = true;
		StartCoroutine(Pulse(times));
	}

	private IEnumerator Pulse(int times)
	{
		for (int i = 0; i < times * 2; i++)
		{
			transform.localScale = Vector3.one * (i % 2 == 0 ? 1.2f : 1f);
			yield return new WaitForSeconds(0.25f);
		}
	}

	public virtual void StopAnimating()
	{
		hinted = false;
		StopAllCoroutines();
		transform.localScale = Vector3.one;
	}

	public virtual void ClearCell()
	{
		if (Cell != null && Cell.candy == this)
		{
			Cell.candy = null;
		}

		Cell = null;
	}

	public virtual void KillSilent(bool destroy)
	{
		burned = true;
		ClearCell();
		if (destroy)
		{
			Destroy(gameObject);
		}
	}

	public virtual void SetCellRaw(Cell cell)
	{
		Cell = cell;
		cell.candy = this;
	}

	/// <summary>
	/// Moves the candy to the cell: at once, or over frames when animated; onArrived runs on arrival.
	/// </summary>
	public virtual void SetCell(Cell cell, Action onArrived, bool diagonal, bool animate)
	{
		ClearCell();
		SetCellRaw(cell);
		this.onArrived = onArrived;
		if (!animate)
		{
			transform.localPosition = cell.localPosition;
		}

		Ready = transform.localPosition == cell.localPosition;
	}

	private void Update()
	{
		if (Cell == null)
		{
			return;
		}

		transform.localPosition = Vector3.MoveTowards(transform.localPosition, Cell.localPosition, speed * Time.deltaTime);
		Ready = transform.localPosition == Cell.localPosition;
		if (Ready && onArrived != null)
		{
			Action arrived = onArrived;
			onArrived = null;
			arrived();
		}
	}

	/// <summary>
	/// What burning it is worth, its cell's content included; the AI ranks hints by it.
	/// </summary>
	public virtual int GetObjectEstimatedScore()
	{
		int content = Cell != null && Cell.content != null ? Cell.content.GetEstimatedScore() : 0;
		return ScoresSetup.GetScore(GetKind(), BurnKind.Direct, 1, 0, 0) + content;
	}

	/// <summary>
	/// A hit: a plain candy dies of one. Kinds with more lives override it.
	/// </summary>
	public virtual bool Activate(int power, BurnKind burnKind)
	{
		return Kill(ScoresSetup.GetScore(GetKind(), burnKind, 1, 0, The.gameLogic.scoreMult));
	}

	/// <summary>
	/// Scores, tells the game and the neighbours, clears the cell's content and is destroyed; it
	/// holds its cell, locked, until then. False when already burned.
	/// </summary>
	internal virtual bool Kill(int score)
	{
		if (burned)
		{
			return false;
		}

		burned = true;
		Cell cell = Cell;
		The.gameLogic.AddScoreNoMult(score, gameObject, GetColor());
		The.gameLogic.AddToBurned(cell);
		The.gameLogic.OnNeighbourKilled4(cell.column, cell.row);
		The.gameLogic.OnDestroyCandy(this);
		Destroy(gameObject);
		cell.ClearContent();
		return true;
	}

	private void OnDestroy()
	{
		ClearCell();
	}

	private void OnPress(bool pressed)
	{
		if (Cell != null)
		{
			Chain.Touch(Cell, pressed);
		}
	}
}
