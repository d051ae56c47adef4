using System;
using System.Collections;
using System.Collections.Generic;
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
	public ItemKind kind;

	internal bool Ready = true;
	internal bool hinted;
	private bool burned;
	private bool exploding;
	/// <summary>
	/// A key or harvest of the section's start board: collecting it counts down the gate locks.
	/// </summary>
	private bool locksGate;
	private Action onArrived;
	/// <summary>
	/// The cage over the candy: it can't move or join a chain until a hit breaks the cage.
	/// </summary>
	internal GameObject cage;

	/// <summary>
	/// Kinds ScoresSetup doesn't list (it logs them as unknown): they score nothing.
	/// </summary>
	private static readonly ItemKind[] unscored = { ItemKind.Obstacle, ItemKind.StaticObstacle, ItemKind.Lock, ItemKind.Key, ItemKind.Animal, ItemKind.LaserLeft, ItemKind.LaserUp, ItemKind.LaserRight, ItemKind.LaserDown };

	/// <summary>
	/// Kinds that a hit (a burn next to it, a blast, a beam, a booster) sets off instead of burning.
	/// </summary>
	private static readonly ItemKind[] explosive = { ItemKind.Bomb, ItemKind.LaserLeft, ItemKind.LaserUp, ItemKind.LaserRight, ItemKind.LaserDown };

	public Cell Cell { get; protected set; }

	public ItemKind GetKind() { return kind; }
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
		return burned || exploding;
	}

	public virtual bool IsLockedSoft()
	{
		return !Ready;
	}

	protected virtual bool CanMove()
	{
		return cage == null;
	}

	public virtual bool CanFallDown()
	{
		return !burned && Cell != null && CanMove() && Cell.down != null && Cell.down.candy == null;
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

		SetCell(Cell.down, SoundFxManager.instance.PlayCandyDropSound, false, true);
		return true;
	}

	public virtual bool CheckFallDiagonal()
	{
		Cell target = GetDiagonalCell();
		if (target != null)
		{
			SetCell(target, SoundFxManager.instance.PlayCandyDropSound, true, true);
		}

		return target != null;
	}

	/// <summary>
	/// An empty cell down-left, else down-right, that no straight fall can fill any more.
	/// </summary>
	private Cell GetDiagonalCell()
	{
		for (int dx = -1; dx <= 1 && !burned && Cell != null && CanMove(); dx += 2)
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
	/// Whether it goes where it rests: asked after each move and by a resting candy every frame.
	/// </summary>
	public virtual void CheckBurn() { }

	/// <summary>
	/// Hooks for kinds that react to the move, the water or other kills; no kind does.
	/// </summary>
	public virtual void AfterMove() { }
	public virtual void OnWaterFlood() { }
	public virtual void OnSomeCandyKilled() { }

	public void RemoveCage()
	{
		if (cage != null)
		{
			Destroy(cage);
			cage = null;
			SoundUtils.PlaySound(SoundFxManager.instance.destroyOfCage);
		}
	}

	/// <summary>
	/// The start cell's settings: its cage.
	/// </summary>
	internal virtual void Init(CellConfig config)
	{
		if (config.cage)
		{
			cage = NGUITools.AddChild(gameObject, GamePrefabs.instance.cage);
		}

		locksGate = kind == ItemKind.Key || kind == ItemKind.Harvest;
	}

	internal virtual bool CanJoinChain()
	{
		return false;
	}

	/// <summary>
	/// Whether a burn next to it hits it (through GameLogic.ScheduleActivation): a caged candy's cage
	/// breaks, a bomb or laser goes off.
	/// </summary>
	internal virtual bool IsHitByNeighbours()
	{
		return cage != null || Array.IndexOf(explosive, kind) >= 0;
	}

	/// <summary>
	/// The cells it covers, its own first.
	/// </summary>
	internal virtual List<Cell> GetCells()
	{
		return new List<Cell> { Cell };
	}

	public virtual bool ReplaceOnShuffle()
	{
		return false;
	}

	public virtual bool CanExplode()
	{
		return Array.IndexOf(explosive, kind) >= 0 && !IsLocked();
	}

	/// <summary>
	/// Detonates on a coroutine of its own (callers don't start one), a silent one without its sound:
	/// a bomb then hits the eight cells around it, a laser every cell from it to the edge in its
	/// direction. Only kinds that can explode.
	/// </summary>
	public virtual void BurnCoroutine(bool silent)
	{
		if (Array.IndexOf(explosive, kind) < 0)
		{
			throw new NotSupportedException(GetKind() + " does not explode");
		}

		exploding = true;
		The.gameLogic.CalculateIsReady();
		if (!silent)
		{
			SoundUtils.PlaySound(GetSound());
		}

		StartCoroutine(ExplodeCoroutine());
	}

	/// <summary>
	/// The hint: the candy pulses the given number of times until stopped (its other coroutines run on).
	/// </summary>
	public virtual void AnimateIn(int times)
	{
		hinted = true;
		StartCoroutine(Pulse(times));
	}

	private IEnumerator Pulse(int times)
	{
		for (int i = 0; i < times * 2 && hinted; i++)
		{
			transform.localScale = Vector3.one * (i % 2 == 0 ? 1.2f : 1f);
			yield return new WaitForSeconds(0.25f);
		}
	}

	public virtual void StopAnimating()
	{
		hinted = false;
		transform.localScale = Vector3.one;
	}

	public void ClearCell()
	{
		foreach (Cell cell in Cell == null ? new List<Cell>() : GetCells())
		{
			if (cell.candy == this)
			{
				cell.candy = null;
			}
		}

		Cell = null;
	}

	/// <summary>
	/// The board no longer shows it, so ShowTargetItems counts it back.
	/// </summary>
	public virtual void KillSilent(bool destroy)
	{
		if (!burned && Cell != null)
		{
			The.gameLogic.CheckShowTargetItemOnDestroy(this);
		}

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
		foreach (Cell covered in GetCells())
		{
			covered.candy = this;
		}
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

		if (Ready)
		{
			CheckBurn();
		}
	}

	/// <summary>
	/// What burning it is worth, its cell's content included; the AI ranks hints by it.
	/// </summary>
	public virtual int GetObjectEstimatedScore()
	{
		int content = Cell != null && Cell.content != null ? Cell.content.GetEstimatedScore() : 0;
		return GetScore(BurnKind.Direct, 1, 0, 0) + content;
	}

	protected int GetScore(BurnKind burnKind, int totalBurned, int index, int mult)
	{
		return Array.IndexOf(unscored, kind) < 0 ? ScoresSetup.GetScore(kind, burnKind, totalBurned, index, mult) : 0;
	}

	/// <summary>
	/// A hit (a booster, a blast, a beam, or a burn next to it): it breaks the cage, else burns the candy.
	/// </summary>
	public virtual bool Activate(int power, BurnKind burnKind)
	{
		if (cage != null)
		{
			RemoveCage();
			return true;
		}

		return Kill(GetScore(burnKind, 1, 0, The.gameLogic.scoreMult));
	}

	/// <summary>
	/// A burn: the candy goes, its cells' content is cleared, and the burn hits the cells next to them.
	/// A bomb or laser goes off instead.
	/// </summary>
	internal virtual bool Kill(int score)
	{
		if (Array.IndexOf(explosive, kind) >= 0)
		{
			if (!CanExplode())
			{
				return false;
			}

			BurnCoroutine(false);
			return true;
		}

		List<Cell> cells = GetCells();
		if (!Burn(score))
		{
			return false;
		}

		SoundUtils.PlaySound(GetSound());
		foreach (Cell cell in cells)
		{
			The.gameLogic.OnNeighbourKilled4(cell.column, cell.row);
			foreach (GameLogic.XY d in GameLogic.Neighbours4)
			{
				Cell next = The.gameLogic.GetCell(cell.column + d.x, cell.row + d.y);
				if (next != null && next.candy != null && next.candy.IsHitByNeighbours())
				{
					The.gameLogic.ScheduleActivation(next.candy);
				}
			}
		}

		return true;
	}

	/// <summary>
	/// A harvest, toy, animal or key resting on a collector cell or at the bottom of its column is
	/// collected toward the targets.
	/// </summary>
	protected void CheckCollected()
	{
		if (The.gameLogic.gameStarted && Ready && !IsLocked() && cage == null && (Cell.down == null || Cell.cellConfig.collector))
		{
			The.gameLogic.OnHarvestCollected(this);
			if (locksGate)
			{
				The.gameLogic.OnKeyCollected();
			}

			SoundUtils.PlaySound(GetSound());
			Remove(GetScore(BurnKind.Direct, 1, 0, The.gameLogic.scoreMult));
		}
	}

	private IEnumerator ExplodeCoroutine()
	{
		yield return new WaitForSeconds(0.2f);

		Cell cell = Cell;
		List<Cell> targets = new List<Cell>();
		if (kind == ItemKind.Bomb)
		{
			foreach (GameLogic.XY d in GameLogic.Neighbours8)
			{
				targets.Add(The.gameLogic.GetCell(cell.column + d.x, cell.row + d.y));
			}

			The.gameLogic.OnNeighbourKilled8(cell.column, cell.row);
		}
		else
		{
			int dx = kind == ItemKind.LaserLeft ? -1 : kind == ItemKind.LaserRight ? 1 : 0;
			int dy = kind == ItemKind.LaserUp ? -1 : kind == ItemKind.LaserDown ? 1 : 0;
			for (int i = 1; i < The.gameLogic.MaxSize; i++)
			{
				targets.Add(The.gameLogic.GetCell(cell.column + dx * i, cell.row + dy * i));
			}
		}

		Burn(GetScore(BurnKind.Splash, 1, 0, The.gameLogic.scoreMult));
		foreach (Cell target in targets)
		{
			if (target != null && target.candy != null)
			{
				target.candy.Activate(1, BurnKind.Splash);
			}
			else if (target != null)
			{
				target.ClearContent();
			}
		}
	}

	/// <summary>
	/// The candy goes where it stands: its cells count as burned this step and lose their content.
	/// </summary>
	protected bool Burn(int score)
	{
		List<Cell> cells = GetCells();
		if (!Remove(score))
		{
			return false;
		}

		foreach (Cell cell in cells)
		{
			The.gameLogic.AddToBurned(cell);
			cell.ClearContent();
		}

		return true;
	}

	/// <summary>
	/// Scores, counts toward the targets and is destroyed; it holds its cells, locked, until then.
	/// False when already gone.
	/// </summary>
	protected bool Remove(int score)
	{
		if (burned)
		{
			return false;
		}

		burned = true;
		The.gameLogic.AddScoreNoMult(score, gameObject, GetColor());
		The.gameLogic.OnDestroyCandy(this);
		Destroy(gameObject);
		return true;
	}

	/// <summary>
	/// The clip of its kind's end; none for kinds SoundFxManager has none for.
	/// </summary>
	protected AudioClip GetSound()
	{
		SoundFxManager s = SoundFxManager.instance;
		switch (kind)
		{
		case ItemKind.Quad:
			return s.destroyOfQuadCandy;
		case ItemKind.Balloon:
			return s.destroyOfBalloon;
		case ItemKind.Creme:
			return s.destroyOfCremeCandy;
		case ItemKind.CremeDouble:
			return s.cremeDouble;
		case ItemKind.Gold1Creme:
			return s.collectedGold1;
		case ItemKind.Gold2Creme:
			return s.collectedGold2;
		case ItemKind.Gold3Creme:
			return s.collectedGold3;
		case ItemKind.Gold1CremeDouble:
			return s.gold1CremeDouble;
		case ItemKind.Gold2CremeDouble:
			return s.gold2CremeDouble;
		case ItemKind.Gold3CremeDouble:
			return s.gold3CremeDouble;
		case ItemKind.Toy:
			return s.collectedToy;
		case ItemKind.Animal:
			return s.collectedAnimal;
		case ItemKind.Key:
			return s.collectedKey;
		case ItemKind.LaserLeft:
		case ItemKind.LaserUp:
		case ItemKind.LaserRight:
		case ItemKind.LaserDown:
			return s.collectedLaser;
		}

		return null;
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
