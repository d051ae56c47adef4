/*
 * Runs one candy-chain puzzle level as a Unity component. Awake loads the level asset, works out
 * each section's depth and builds the current section's grid of cells and candies. Start takes a
 * life and shows the mission popup, and StartGame then releases input. Each Update recomputes
 * board readiness, advances the level timer, spawns and drops candies, and once the board settles
 * runs the checks for section exits, win, loss and hints. Lock, BlockInput, LockFall and LockTimer
 * are nested counters that coroutines such as shuffle, section shift, rocket and lose check take
 * and release in pairs, and Update skips parts of its work while they are held. Reaching a flooded
 * output gate rebuilds the grid for the next section and slides the candy holder to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using UnityEngine;
using Random = UnityEngine.Random;

// ReSharper disable UseNegatedPatternMatching
// ReSharper disable SuggestBaseTypeForParameter
// ReSharper disable RedundantUnusedAliasDirective

[SuppressMessage("ReSharper", "SuggestVarOrType_Elsewhere")]
// ReSharper disable RedundantNameQualifier
public class GameLogic : GameLogicAbstract
{
	/// <summary>
	/// Speed in local units per second at which ShiftLevel slides CandiesHolder to the next
	/// section.
	/// </summary>
	public float LevelShiftSpeed = 40;
	/// <summary>
	/// Row span WinCoroutine uses to pick random positions for its bonus score text, counted from
	/// minVisibleRow.
	/// </summary>
	public const int MaxVerticalVisibleRows = 9;

	public bool forceProd;
	/// <summary>
	/// Requested start section; Awake clamps it to a valid index and also uses it to choose the
	/// first input gate side.
	/// </summary>
	public int initialSectionIndex = 0;
	public WaterFlow waterFlow;

	private static ProjectConfig config;
	/// <summary>
	/// Spell whose touch callback is armed now; SetCustomTouchCallback uses it to clear the old
	/// button state when another spell replaces it.
	/// </summary>
	private SpellKind customTouchSpell = SpellKind.None; 
	private bool shuffling;

	/// <summary>
	/// While non-null, a booster is armed and waiting for a cell to be touched; CastBooster refuses
	/// every other cast until this is cleared.
	/// </summary>
	public Func<Cell, bool> CustomTouch;

	/// <summary>
	/// Refill stars gathered toward the next free refill booster; AddRefillStars resets it to zero
	/// whenever one is granted or already owned.
	/// </summary>
	internal int refillStars = 0;
	internal int currentSectionIndex = 0;

	/// <summary>
	/// These four fields record the unreachable target found by MoveToNextSection just before it
	/// calls Lose with NoPossibleHarvest.
	/// </summary>
	internal int lostHarvestNeeded;
	internal int lostHarvestLeft;
	internal ItemKind lostHarvestKind;
	internal ColorKind lostHarvestColor;

	/// <summary>
	/// Depth of each section, indexed like The.level.sections: 1 for section 0, one more per gate
	/// step, and int.MaxValue for sections no gate reaches.
	/// </summary>
	private List<int> deep;
	/// <summary>
	/// Largest finite value in deep; the depth banner only appears when this is above 1.
	/// </summary>
	private int maxDeep;

	public GameObject Prefabs;
	public Transform Board;
	public Transform CandiesHolder;
	public List<PrefabConfig> prefabConfig;

	internal pint totalNoOfJellies;
	internal pint totalNoOfChocolate;
	internal pint totalNoOfMovingJellies;

	/// <summary>
	/// Indexed [row, column], the reverse of GetCell(x, y), which swaps its arguments on access.
	/// </summary>
	internal Cell[,] cells;

	[NonSerialized]
	internal bool dev;
	[NonSerialized]
	internal pfloat passedTime;
	/// <summary>
	/// Set once by Win or Lose; afterwards both return at once, so a level can only end one way.
	/// </summary>
	private bool gameEnded;

	private List<ItemCount> TargetCandies;

	private bool hintShowed;
	/// <summary>
	/// Nested counter; input counts as blocked while it is above zero, and each change through
	/// BlockInput or UnblockInput restarts checkLoseTimer.
	/// </summary>
	private int inputIsBlocked;
	/// <summary>
	/// Nested counter held by ShiftLevel and CrossRocketCoroutine; while above zero Update does not
	/// run Fall, CheckQuads or the water flow.
	/// </summary>
	private int lockedFall = 0;
	/// <summary>
	/// Side length setting for the armed killer booster; ActivateKiller clears a square of
	/// 2*killerRadius-1 cells per side.
	/// </summary>
	private int killerRadius;
	/// <summary>
	/// Toggled by the F12 cheat; lets ProcessAI play moves automatically and stops CheckWin and
	/// CheckLose from ending the level.
	/// </summary>
	private bool CheatsAi;

	internal bool gameStarted;
	internal bool gameFinished;
	private int generated = 0;

	/// <summary>
	/// Restarted by ResetLoseTimer on each input block change; CheckLoseCoroutine waits for it to
	/// run out before deciding on a win or loss.
	/// </summary>
	private Timer checkLoseTimer = new Timer();
	/// <summary>
	/// Nested counter behind Lock and Unlock; IsUnlocked is true only at zero.
	/// </summary>
	private int locked;

	internal pint TimeLimit;


	/// <summary>
	/// Nested counter; passedTime does not advance while it is above zero.
	/// </summary>
	private int timerLock;
	/// <summary>
	/// Multiplier on passedTime growth; TimeFreeze sets it to 0.5 and nothing else in this class
	/// changes it, so the slowdown lasts for the rest of the level.
	/// </summary>
	private float timerScale = 1;
	/// <summary>
	/// True while a CheckLoseCoroutine or its popup callbacks are running; it blocks a second
	/// coroutine and makes IsGamePlaying false.
	/// </summary>
	private bool checkLoseStarted;
	/// <summary>
	/// Depth of the last section for which the depth banner was shown, so the banner appears only
	/// when the depth changes.
	/// </summary>
	private int lastDepth = 1;
	private List<CandyObject> hint = new List<CandyObject>();

	/// <summary>
	/// Previous-frame totals; Update compares against them so the GUI is synced only when a count
	/// changes.
	/// </summary>
	private int totalNoOfJelliesPrev;
	private int totalNoOfChocolatePrev;
	/// <summary>
	/// Cleared by MakeMove; Update calls AfterMove once the board has settled and then sets it
	/// again, so AfterMove runs once per move.
	/// </summary>
	private bool afterMoveCalled = true;

	/// <summary>
	/// Holder position captured in Awake; ShiftLevel measures and aims its slide relative to it.
	/// </summary>
	private Vector3 originalCandiesHolderPosition;

	internal int minVisibleRow;
	internal int maxVisibleRow;

	public int MapVerticalOffset = 340;
	public int MapHorizontalOffset = 0;

	/// <summary>
	/// Centre cell of the section, set by CalculateBounds; ShiftLevel adds the accumulated section
	/// shifts to it.
	/// </summary>
	private int followRow;
	private int followColumn;

	/// <summary>
	/// Cells next to a killed candy, gathered during a move; being a set, a cell hit by several
	/// kills is notified once in KillNeighbours.
	/// </summary>
	private HashSet<Cell> killedNeighbours = new HashSet<Cell>();

	/// <summary>
	/// Per-column FIFO of items queued through ScheduleGenerator; AddNewCandy serves it before any
	/// generator config.
	/// </summary>
	private List<ItemCount>[] scheduledGenerator;

	private int usedBoosters;
	/// <summary>
	/// Running offset, in cells, of the current section from the first one; each section change
	/// adds the exit side's shift and the gate alignment.
	/// </summary>
	internal int addShiftRows;
	internal int addShiftColumns;
	/// <summary>
	/// Number of Key or Harvest items in the section when it was set up; output gates stay locked
	/// until OnKeyCollected brings it to zero.
	/// </summary>
	private int gateLockCount;
	/// <summary>
	/// Side through which water enters the current section; the gate on this side is the input gate
	/// and every other gate is an exit.
	/// </summary>
	private GateSide inputGateSide;
	private Gate inputGate;
	/// <summary>
	/// Cells burned during the current move; KillNeighbours skips both activations and neighbour
	/// notices for them, then clears the set.
	/// </summary>
	private HashSet<Cell> burned = new HashSet<Cell>();
	private HashSet<CandyObject> scheduledActivations = new HashSet<CandyObject>();
	internal List<GameObject> gateLock = new List<GameObject>();
	/// <summary>
	/// Killed normal candies per colour value, indexed by the enum's integer value; SetupSection
	/// resets it for each section.
	/// </summary>
	private int[] killedColors = new int[6];
	/// <summary>
	/// Cached by CalculateIsReady at the start of each Update and again in ShowHint; IsReady
	/// returns this value without recomputing.
	/// </summary>
	private bool isReady;

	/// <summary>
	/// The three counters below keep whatever value is set, even a negative one; the setter only
	/// logs an error when it drops below zero.
	/// </summary>
	internal int TotalNoOfChocolate
	{
		get { return totalNoOfChocolate; }
		set
		{
			totalNoOfChocolate = value;
			if (totalNoOfChocolate < 0)
			{
				Debug.LogError("totalNoOfChocolate < 0");
			}
		}
	}

	internal int TotalNoOfJellies
	{
		get { return totalNoOfJellies; }
		set
		{
			totalNoOfJellies = value;
			if (totalNoOfJellies < 0)
			{
				Debug.LogError("totalNoOfJellies < 0");
			}
		}
	}

	internal int TotalNoOfMovingJellies
	{
		get { return totalNoOfMovingJellies; }
		set
		{
			totalNoOfMovingJellies = value;
			if (totalNoOfMovingJellies < 0)
			{
				Debug.LogError("totalNoOfMovingJellies < 0");
			}
		}
	}
	
	/// <summary>
	/// Offsets of the four edge neighbours; fields left out of an XY initializer default to 0.
	/// </summary>
	public static XY[] Neighbours4 = new[]
	{
		new XY{x = -1},
		new XY{x = 1},
		new XY{y = -1},
		new XY{y = 1},
	};
	/// <summary>
	/// The four edge offsets followed by the four diagonal offsets.
	/// </summary>
	public static XY[] Neighbours8 = new[]
	{
		new XY{x = -1},
		new XY{x = 1},
		new XY{y = -1},
		new XY{y = 1},
		new XY{x = -1, y = -1},
		new XY{x = 1, y = 1},
		new XY{x = 1, y = -1},
		new XY{x = -1, y = 1},
	};
	
	/// <summary>
	/// Setup order matters: The.gameLogic must be set before the level is built, and CalculateDeep
	/// must run before SetupSection because the section art reads the depth list.
	/// </summary>
	private void Awake()
	{
		GlobalSetup.CheckProjectSettings();

		if (Prefabs != null)
		{
			Prefabs.GetComponent<GamePrefabs>().ManualAwake();
		}

		score = 0;
		moves = 0;
		totalNoOfJellies = 0;
		totalNoOfChocolate = 0;
		totalNoOfMovingJellies = 0;
		The.gameLogic = this;

		PrefabLibrary.Add(prefabConfig);
		Music.Play(MusicTrackKind.InGame);
		LevelConfig levelAsset;
		if (The.gameKind == GameKind.Campaign || The.gameKind == GameKind.Editor || The.gameKind == GameKind.RandomServerLevel)
		{
			levelAsset = The.nextLevel;
			Debug.Log("Loaded level " + levelAsset.Campaign + " " + levelAsset.Index);
			initialSectionIndex = 0;
		}
		else
		{
			// Outside campaign, editor and server levels the built-in DevLevel is used with a
			// fixed random seed so boards repeat, and the integration callbacks are swapped for
			// empty handlers.
			dev = !forceProd;
			levelAsset = DevLevel;
			Random.seed = 0;
			IntegrationCallbacks.OnProgressReady = () => { };
			IntegrationCallbacks.OnLoginFailed = s => { };
			IntegrationCallbacks.OnConnectionFailed = s => { };
			IntegrationCallbacks.OnLoadFromBackup = () => { };
			IntegrationCallbacks.OnFriendsReceived = () => { };
			IntegrationCallbacks.OnPaymentSystemInit = () => { };

			The.progress = Progress.CreateDefaultSave();
		}

		Integration.Init();
		GlobalLogic.ClearTempBoosters();
		originalCandiesHolderPosition = CandiesHolder.transform.localPosition;
		var level = Instantiate(levelAsset.gameObject) as GameObject;
		The.level = level.GetComponent<LevelConfig>();

		// Move and time limits can be adjusted from the level's base values by GlobalLogic's
		// dynamic difficulty.
		MoveLimit = GlobalLogic.GetLimitUsingDynamicDifficulty(The.level, The.level.MoveLimit);
		TimeLimit = GlobalLogic.GetLimitUsingDynamicDifficulty(The.level, The.level.TimeLimit);

		// A copy, so target counts can be decremented during play without changing the level's own
		// list object.
		TargetCandies = new List<ItemCount>(The.level.TargetCandies);

		currentSectionIndex = Mathf.Clamp(initialSectionIndex, 0, The.level.sections.Count - 1);
		inputGateSide = GateSide.Up;

		// The input side defaults to Up, and a gate in the start section that leads to an earlier
		// section than the requested start changes it.
		foreach (var gate in The.level.sections[currentSectionIndex].gate)
		{
			if (gate.section < initialSectionIndex)
			{
				inputGateSide = gate.side;
			}
		}

		CalculateDeep();

		SetupSection();

		BoosterButton.UpdateAllButtons();
		SyncRefillStars();
		
		ScreenManager manager = GetComponent<ScreenManager>();
		manager.onScreenSizeChanged = ResizeScreen;
		ResizeScreen();
	}

	/// <summary>
	/// Scales the board to fit both directions and keeps the smaller result. For example, with
	/// MapVerticalOffset 340 the vertical divisor is (800+340)/80 = 14.25, so an orthographic size
	/// of 5 gives boardHeight 10/14.25 ≈ 0.70; the width uses the resolution factor and
	/// (800+MapHorizontalOffset)/80.
	/// </summary>
	public void ResizeScreen()
	{
		GuiBase.UpdateResizeKoef();
		var currentCamResolution = GuiBase.ScreenSizeKoef();

		var mapVeticalOffsetInPixels = 800f + MapVerticalOffset;
		var mapHorizontalOffsetInPixels = 800f + MapHorizontalOffset;

		var orthoSize = Camera.main.orthographicSize * 2;
		var screenHeight = orthoSize * currentCamResolution;
		var boardHeight = orthoSize / (mapVeticalOffsetInPixels / 80f);
		var boardWidth = screenHeight / (mapHorizontalOffsetInPixels / 80f);
		var boardScale = Math.Min(boardWidth, boardHeight);


		The.gameLogic.Board.localScale = Vector3.one * boardScale;
		Debug.Log("Set board scale!");
	}

	/// <summary>
	/// Relaxes depths until nothing changes: each gate leading to a higher-indexed section offers
	/// that section depth deep[i]+1. For example, if section 0 gates to 1 and 2 and section 1 gates
	/// to 2, the list settles at [1, 2, 2] and maxDeep is 2. Gates to lower or out-of-range
	/// sections are ignored.
	/// </summary>
	private void CalculateDeep()
	{
		deep = new List<int>();
		for (int i = 0; i < The.level.sections.Count; i++)
		{
			deep.Add(int.MaxValue);
		}

		deep[0] = 1;

		bool any;
		do
		{
			any = false;
			for (int i = 0; i < The.level.sections.Count; i++)
			{
				Section section = The.level.sections[i];
				foreach (Gate gate in section.gate)
				{
					if (gate.section > i && gate.section >= 0 && gate.section < The.level.sections.Count)
					{
						int newValue = deep[i] + 1;
						if (deep[gate.section] > newValue)
						{
							deep[gate.section] = newValue;
							any = true;
						}
					}
				}
			}
		} while (any);

		// Unreached sections keep int.MaxValue and are left out of maxDeep.
		maxDeep = 0;
		foreach (int i in deep)
		{
			if (i < int.MaxValue)
			{
				maxDeep = Mathf.Max(maxDeep, i);
			}
		}
	}

	/// <summary>
	/// Rebuilds the grid for currentSectionIndex: old cells are disabled, new cells are created and
	/// linked, generators are marked, start items are filled, the generator queues are cleared and
	/// the art is rebuilt.
	/// </summary>
	private void SetupSection()
	{
		The.section = The.level.sections[currentSectionIndex];
		if (The.level.sections.Count > currentSectionIndex + 1)
		{
			The.nextSection = The.level.sections[currentSectionIndex + 1];
		}
		else
		{
			The.nextSection = null;
		}

		killedColors = new int[6];

		if (cells != null)
		{
			foreach (var cell in cells)
			{
				cell.Disable();
			}
		}

		cells = new Cell[The.section.numberOfRows, The.section.numberOfColumns];

		for (int i = 0; i < The.section.numberOfColumns; i++)
		{
			for (int j = 0; j < The.section.numberOfRows; j++)
			{
				cells[j, i] = new Cell(i, j);
			}
		}

		// Marks each column's generator: the scan goes down from row 0, skips unavailable cells
		// that are passable, and makes the first available cell the generator. An unavailable
		// impassable cell ends the scan, so that column gets no generator.
		for (int i = 0; i < The.section.numberOfColumns; i++)
		{
			for (int j = 0; j < The.section.numberOfRows; j++)
			{
				var c = cells[j, i];
				if (!c.cellConfig.isAvalable)
				{
					if (!c.cellConfig.isPassable)
					{
						break;
					}
				}
				else
				{
					c.IsGenerator = true;
					break;
				}
			}
		}

		// Neighbours are linked only after every cell exists, because FillNeighbours looks up
		// adjacent cells.
		foreach (var cell in cells)
		{
			cell.FillNeighbours();
		}
		FillCandies();

		// Queues are rebuilt per section, so anything still scheduled for the old section's
		// columns is dropped.
		scheduledGenerator = new List<ItemCount>[The.section.numberOfColumns];
		for (int i = 0; i < The.section.numberOfColumns; i++)
		{
			scheduledGenerator[i] = new List<ItemCount>();
		}

		SetupSectionArt();
	}

	/// <summary>
	/// Negative target counts mean "all of them" and are replaced by the number of matching candies
	/// on the starting board. Input and Lock are taken here and released by StartGame, which runs
	/// at once for dev and editor play and otherwise after the mission or tutorial popup.
	/// </summary>
	private void Start()
	{
		VascoHelper.SendAppScreenHit("level_" + The.level.Campaign + "_" + The.level.Index, string.Empty);

		if (!Wealth.IsPremiumAccount())
		{
			Wealth.Consume(WealthType.LIVES, 1, TransactionType.SpendLife);
		}

		GameGuiJelly.instance.SetWinCondition(The.level.WinCondition);

		foreach (ItemCount target in TargetCandies)
		{
			if (target.Count < 0)
			{
				target.Count = GetCandyCount(target);
			}
		}

		BlockInput();

		if (The.level.WinCondition == WinCondition.None)
		{
			Debug.LogError("No win condition");
		}

		Lock();
		SetupArt();

		if (dev || The.gameKind == GameKind.Editor)
		{
			StartGame();
		}
		else
		{
			UIUtils.SetTimeout(() =>
			                   {
				                   if (The.level.IndexTotal == 1)
				                   {
					                   TutorialPopup.ShowPopup(StartGame);
				                   }
				                   else
				                   {
					                   MissionPopup.ShowPopup(The.level, StartGame);
				                   }
			                   }, 1000,
			                   "MissionPopupShow", true, false);
		}
	}

	private void SetupArt()
	{
		CalculateBounds();

		CandiesHolder.transform.localPosition = new Vector3(-followColumn, followRow, 0);
	}

	/// <summary>
	/// Corner art is drawn around available cells and gate positions. The water-passability
	/// callback lets water through cells that allow it, through the input gate always, and through
	/// exit gates only while gateLockCount is zero; it reads the field each time it is called.
	/// </summary>
	private void SetupSectionArt()
	{
		GamePrefabs.instance.corners.FillCorners(The.section.numberOfColumns, The.section.numberOfRows, (x, y) =>
		                                                                                                {
			                                                                                                foreach (Gate gate in The.section.gate)
			                                                                                                {
				                                                                                                if (gate.FitCoords(The.section.numberOfColumns, The.section.numberOfRows, x, y))
				                                                                                                {
					                                                                                                return true;
				                                                                                                }
			                                                                                                }

			                                                                                                Cell cell = GetCell(x, y);
			                                                                                                return cell != null && cell.cellConfig.isAvalable;
		                                                                                                }, (x, y, prefab) =>
		                                                                                                   {
			                                                                                                   AddChild(prefab, Cell.GetTargetPosition(x, y) + new Vector3(-0.5f, 0.5f));
		                                                                                                   });

		waterFlow.ManualStart(The.section.numberOfColumns, The.section.numberOfRows, (x, y) =>
		                                                                             {
			                                                                             Cell cell = GetCell(x, y);
			                                                                             if (cell != null)
			                                                                             {
				                                                                             return cell.CanPassWater();
			                                                                             }

			                                                                             foreach (Gate gate in The.section.gate)
			                                                                             {
			                                                                               if (gate.FitCoords(The.section.numberOfColumns, The.section.numberOfRows, x, y))
			                                                                               {
				                                                                               return IsInputGate(gate.side) || gateLockCount == 0;
			                                                                               }
			                                                                             }
			                                                                             return false;
		                                                                             });

		gateLockCount = 0;
		foreach (Cell cell in cells)
		{
			if (cell.candy != null)
			{
				if (cell.candy.GetKind() == ItemKind.Key || cell.candy.GetKind() == ItemKind.Harvest)
				{
					gateLockCount ++;
				}
			}
		}

		gateLock.Clear();

		foreach (Gate gate in The.section.gate)
		{
			int x, y;
			gate.GetShiftedCoords(The.section.numberOfColumns, The.section.numberOfRows, out x, out y);

			if (IsInputGate(gate.side))
			{
				waterFlow.Add(x, y, inputGateSide);
				AddChild(GamePrefabs.instance.inputGate, Cell.GetTargetPosition(x, y));
			}
			else
			{
				AddChild(GamePrefabs.instance.outputGate, Cell.GetTargetPosition(x, y));
				if (gateLockCount > 0)
				{
					gateLock.Add(AddChild(GamePrefabs.instance.gateLock, Cell.GetTargetPosition(x, y)));
				}
			}
		}

		// The depth banner appears only on multi-depth levels, below the first depth, and only
		// when the depth differs from the last one shown.
		if (maxDeep > 1)
		{
			int currentDeep = deep[currentSectionIndex];

			if (currentDeep > 1 && lastDepth != currentDeep)
			{
				lastDepth = currentDeep;
				string text = string.Format(Localization.Get("Depth"), currentDeep, maxDeep);
				Debug.Log("Deep:" + text);
				GuiBase.SpawnBigText(text);
			}
		}
	}

	/// <summary>
	/// Any exit gate the water has reached moves play to that gate's section.
	/// </summary>
	private void CheckNextSection()
	{
		if (gameEnded)
		{
			return;
		}

		foreach (Gate gate in The.section.gate)
		{
			int x, y;
			gate.GetShiftedCoords(The.section.numberOfColumns, The.section.numberOfRows, out x, out y);

			if (!IsInputGate(gate.side) && waterFlow.IsFlooded(x, y))
			{
				MoveToNextSection(gate);
			}
		}
	}

	private bool IsInputGate(GateSide side)
	{
		return inputGateSide == side;
	}

	/// <summary>
	/// Counts every board candy that matches the target entry through Fit; used in Start to resolve
	/// negative target counts.
	/// </summary>
	private int GetCandyCount(ItemCount itemCount)
	{
		int candies = 0;
		foreach (Cell cell in cells)
		{
			if (cell.candy != null && cell.candy.Fit(itemCount))
			{
				candies++;
			}
		}

		return candies;
	}

	private void StartGame()
	{
		Unlock();
		gameStarted = true;

		passedTime = 0;

		UnblockInput();
		GameGuiJelly.instance.Sync();
		SoundUtils.PlaySound(SoundFxManager.instance.StartGame);
	}

	/// <summary>
	/// A start colour other than Random is forced on the filled candy. A failure in one cell is
	/// logged and the fill moves on, so one bad config does not stop the board. Quads are merged
	/// afterwards.
	/// </summary>
	private void FillCandies()
	{
		foreach (Cell cell in cells)
		{
			if (cell.CanFill())
			{
				ColorKind? overrideColor = null;
				if (cell.cellConfig.startColor != ColorKind.Random)
				{
					overrideColor = cell.cellConfig.startColor;
				}

				try
				{
					cell.FillCandy(null, cell.cellConfig.startItem, overrideColor, true, cell.cellConfig);
				}
				catch (Exception e)
				{
					Debug.LogError(e);
				}

			}
		}

		CheckQuads();
		ResetHintTimer();
	}

	/// <summary>
	/// In quad mode, any 2x2 block of normal candies whose colours fit c0 is replaced by one Quad
	/// of c0's colour in the top-left cell. Cells past the right or bottom edge return null through
	/// GetCandy, so the last row and column never start a block.
	/// </summary>
	private void CheckQuads()
	{
		if (!The.section.quadMode)
		{
			return;
		}
		
		for (int i = 0; i < The.section.numberOfColumns; i++)
		{
			for (int j = 0; j < The.section.numberOfRows; j++)
			{
				NormalCandy c0 = GetCandy(i, j) as NormalCandy;
				NormalCandy c1 = GetCandy(i + 1, j) as NormalCandy;
				NormalCandy c2 = GetCandy(i, j + 1) as NormalCandy;
				NormalCandy c3 = GetCandy(i + 1, j + 1) as NormalCandy;
				if (c0 != null && c1 != null && c2 != null && c3 != null)
				{
					if (c0.FitColor(c1.GetColor()) && c0.FitColor(c2.GetColor()) && c0.FitColor(c3.GetColor()))
					{
						ColorKind color = c0.GetColor();
						c0.KillSilent(true);
						c1.KillSilent(true);
						c2.KillSilent(true);
						c3.KillSilent(true);

						GetCell(i, j).FillCandy(null, ItemKind.Quad, color, false);
						ResetHintTimer();
					}
				}
			}
		}
	}

	private CandyObject GetCandy(int x, int y)
	{
		Cell cell = GetCell(x, y);
		return cell == null ? null : cell.candy;
	}

	/// <summary>
	/// Nested: each LockTimer needs one UnlockTimer before the level timer runs again.
	/// </summary>
	private void LockTimer()
	{
		timerLock++;
	}

	private void UnlockTimer()
	{
		timerLock--;
	}

	private bool IsTimerLocked()
	{
		return timerLock > 0;
	}

	/// <summary>
	/// Возвращает нужную ячейку игрового поля
	/// </summary>
	public Cell GetCell(int x, int y)
	{
		if (x < 0 || x >= The.section.numberOfColumns || y < 0 || y >= The.section.numberOfRows)
		{
			return null;
		}

		return cells[y, x];
	}

	/// <summary>
	/// A section (the current one by default) is a window into the level rows, shifted by offsetX
	/// and offsetY. A cell missing from its row, or null, is no cell, as '#' is.
	/// </summary>
	public CellConfig GetCellConfig(int column, int row, Section section = null)
	{
		section = section ?? The.section;
		List<CellConfig> cells = section.rows[row + section.offsetY].cells;
		CellConfig config = column + section.offsetX < cells.Count ? cells[column + section.offsetX] : null;
		return config ?? new CellConfig { isAvalable = false };
	}

	/// <summary>
	/// Метод вызывается после того как игрок сделал ход
	/// </summary>
	public void MakeMove()
	{
		KillNeighbours();

		CancelInvoke("ResetScoreMult");
		afterMoveCalled = false;

		CancelHint();
		moves++;
		ResetHintTimer();

		foreach (Cell cell in cells)
		{
			if (cell.candy != null)
			{
				cell.candy.AfterMove();
			}
		}

		GameGuiJelly.instance.Sync();
	}

	/// <summary>
	/// Stops animation on the hinted candies and then on every candy on the board, so no hint glow
	/// survives.
	/// </summary>
	public void CancelHint()
	{
		foreach (CandyObject candy in hint)
		{
			candy.StopAnimating();
		}

		hint = new List<CandyObject>();

		foreach (Cell cell in cells)
		{
			if (cell.candy != null)
			{
				cell.candy.StopAnimating();
			}
		}
	}

	/// <summary>
	/// Only clears hintShowed; CheckHint will then show a hint again the next time the chain is
	/// empty and the board is ready.
	/// </summary>
	public void ResetHintTimer()
	{
		hintShowed = false;
	}

	/// <summary>
	/// CheatsAi lets moves through regardless of the game state.
	/// </summary>
	private bool CanMove()
	{
		return CheatsAi || (
			       gameStarted &&
			       !gameEnded);
	}

	/// <summary>
	/// Readiness is computed first so every later check this frame uses the same value. The timer
	/// only runs in live play with no timer lock, popup or input block and a settled board;
	/// TimeFreeze halves its growth through timerScale.
	/// </summary>
	private void Update()
	{
		CalculateIsReady();
		
		if (!IsFallLocked())
		{
			waterFlow.ManualUpdate();
		}

		CalculateBounds();

		if (TotalNoOfJellies != totalNoOfJelliesPrev)
		{
			totalNoOfJelliesPrev = TotalNoOfJellies;
			GameGuiJelly.instance.Sync();
		}

		if (TotalNoOfChocolate != totalNoOfChocolatePrev)
		{
			totalNoOfChocolatePrev = TotalNoOfChocolate;
			GameGuiJelly.instance.Sync();
		}

		PintHelper.CheckHacking();

		if (!gameStarted)
		{
			return;
		}

		if (!gameEnded)
		{
			if (gameStarted &&
			    !IsTimerLocked() &&
			    !IngamePopup.PopupsShown() &&
			    !IsInputLocked() &&
			    IsReady())
			{
				passedTime += Time.deltaTime * timerScale;
			}
		}

		Cheats();

		// Spawning, falling and quad merging pause while ShiftLevel or the rocket hold the fall
		// lock.
		if (!IsFallLocked())
		{
			Fall();
			CheckQuads();
		}

		// Section exits and wins are checked only in live play, outside a shuffle, and after the
		// water flow reports ready.
		if (IsGamePlaying() && !IsInputLocked() && !shuffling && waterFlow.isReady)
		{
			CheckNextSection();
			CheckWin();
		}


		// Post-move work waits for a fully settled, unlocked board, so AfterMove and hints never
		// act on candies that are still moving.
		if (IsGamePlaying() && !IsInputLocked() && IsReady() && IsUnlocked() && waterFlow.isReady)
		{
			if (!afterMoveCalled)
			{
				afterMoveCalled = true;
				AfterMove();
			}

			if (IsReady())
			{
				CheckHint();
				CheckLoseTimeLimit();

				if (GlobalSetup.bot && !IngamePopup.PopupsShown())
				{
					ShowHint();
				}
			}
		}
	}

	/// <summary>
	/// Runs once per move after the board settles: pending neighbour effects, burn checks and win
	/// first, then loss and hint only if the game is still going.
	/// </summary>
	public void AfterMove()
	{
		KillNeighbours();
		CheckBurn();
		CheckWin();

		if (!gameEnded)
		{
			CheckLose();
			ScheduleResetScoreMove();
			CheckHint();
		}
	}

	/// <summary>
	/// Restarts the one-second delayed ResetScoreMult call, so a run of quick moves triggers it
	/// once, one second after the last.
	/// </summary>
	private void ScheduleResetScoreMove()
	{
		CancelInvoke("ResetScoreMult");
		Invoke("ResetScoreMult", 1);
	}

	/// <summary>
	/// A hint is shown only once per reset and only while Chain reports no chain in progress;
	/// otherwise the timer is reset.
	/// </summary>
	private void CheckHint()
	{
		if (!hintShowed && !gameEnded)
		{
			if (Chain.IsEmpty())
			{
				hintShowed = true;
				ShowHint();
			}
			else
			{
				ResetHintTimer();
			}
		}
	}

	/// <summary>
	/// Order of choice: a bot with a refill booster uses it; otherwise a found hint is highlighted
	/// (best by score in developer mode, random otherwise); otherwise an owned refill booster is
	/// offered; with nothing left the board is shuffled.
	/// </summary>
	private void ShowHint()
	{
		CancelHint();

		CheckBurn();

		// Recomputed: CheckBurn just above and this frame's Fall may have changed the board.
		CalculateIsReady();
		if (!IsReady())
		{
			ResetHintTimer();
			return;
		}
		
		var hints = CalculateHints();
		if (GlobalSetup.bot && !IsInputLocked() && !IngamePopup.PopupsShown() && GlobalLogic.GetBoosterCount(ScoresSetup.RefillSpell) > 0)
		{
			ProcessAI(ScoresSetup.RefillSpell);
		}
		else if (hints.Count > 0)
		{
			if (GlobalSetup.developer)
			{
				hint = GetBestHint(hints);
			}
			else
			{
				hint = GetRandomHint(hints);
			}
		
			UpdateHint();
			ProcessAI(hints);
		}
		else if (GlobalLogic.GetBoosterCount(ScoresSetup.RefillSpell) > 0)
		{
			BoosterButton.AnimateBoosterButton(ScoresSetup.RefillSpell);
			ProcessAI(ScoresSetup.RefillSpell);
		}
		else
		{
			Shuffle();
		}
	}

	/// <summary>
	/// The shuffling flag keeps a second coroutine from starting while one is running.
	/// </summary>
	private void Shuffle()
	{
		if (!shuffling)
		{
			shuffling = true;
			GuiBase.SpawnBigText(Localization.Get("ShuffleAction"));
			SoundUtils.PlaySound(SoundFxManager.instance.Shuffle);
			StartCoroutine(ShuffleCoroutine());
		}
	}

	/// <summary>
	/// Holds the timer, Lock and input for the whole shuffle and releases them in the success path
	/// at the end. It tries up to 300 random arrangements and stops at the first one that has a
	/// burnable chain.
	/// </summary>
	private IEnumerator ShuffleCoroutine()
	{
		this.LockTimer();
		this.Lock();
		this.BlockInput();

		yield return new WaitForSeconds(1);

		bool any = false; // for lint
		for (int tries = 0; tries < 300; tries++)
		{
			if (tries > 0)
			{
				Debug.Log("Shuffle " + tries);
			}

			// Each try gathers every shufflable candy, empties its cell, permutes the candies and
			// puts them back into the same set of cells. Candies that ask to be replaced are
			// killed and a new normal candy takes the cell.
			List<CandyObject> list = new List<CandyObject>();
			List<Cell> emptyCells = new List<Cell>();
			Cell[,] thisCells = The.gameLogic.cells;
			int columnCount = thisCells.GetLength(0);
			int rowCount = thisCells.GetLength(1);

			for (int x = 0; x < columnCount; x++)
			{
				for (int y = 0; y < rowCount; y++)
				{
					Cell cell = thisCells[x, y];
					if (cell.CanShuffle())
					{
						CandyObject candyObject = cell.candy;
						emptyCells.Add(cell);
						candyObject.ClearCell();
						list.Add(candyObject);
					}
				}
			}

			Utils.Shuffle(list);
			int i = 0;
			foreach (Cell cell in emptyCells)
			{
				if (i < list.Count)
				{
					CandyObject candyObject = list[i];
					if (candyObject.ReplaceOnShuffle())
					{
						candyObject.KillSilent(true);
						cell.AddNormalCandy();
					}
					else
					{
						candyObject.SetCellRaw(cell);
					}
					i++;
				}
			}

			if (i < list.Count)
			{
				Debug.LogError("i < candies");
			}

			var hints = CalculateHints();
			any = hints.Count > 0;
			// On success each single-cell candy goes through SetCell again in its new cell;
			// multi-cell candies are skipped.
			if (any)
			{
				Cell[,] cells = The.gameLogic.cells;
				int w = cells.GetLength(0);
				int h = cells.GetLength(1);

				for (int x = 0; x < w; x++)
				{
					for (int y = 0; y < h; y++)
					{
						Cell cell = cells[x, y];
						if (cell.candy == null || CandyHelper.IsMultiCellCandy(cell.candy.GetKind()))
						{
							continue;
						}

						cell.candy.SetCell(cell, null, false, true);
					}
				}

				break;
			}
		}

		// If none of the 300 tries gives a move, the level is lost with NoPossibleMoves.
		if (!any)
		{
			Lose(LostCondition.NoPossibleMoves, ScenesLogic.Replay);
			shuffling = false;
			yield break;
		}

		// Waits frame by frame until every candy reports Ready, then one more second before play
		// resumes.
		while (true)
		{
			bool any2 = true; // for lint
			Cell[,] cells = The.gameLogic.cells;
			int w = cells.GetLength(0);
			int h = cells.GetLength(1);

			for (int x = 0; x < w; x++)
			{
				for (int y = 0; y < h; y++)
				{
					Cell cell = cells[x, y];
					any2 = any2 && (cell.candy == null || cell.candy.Ready);
				}
			}

			if (any2)
			{
				yield return new WaitForSeconds(1);
				break;
			}
			else
			{
				yield return null;
			}
		}

		Unlock();
		ResetHintTimer();
		UnlockTimer();
		UnblockInput();
		shuffling = false;
	}

	/// <summary>
	/// One entry is added per visible cell whose connected component can burn, so a group reached
	/// from several of its cells can be listed more than once.
	/// </summary>
	private List<List<CandyObject>> CalculateHints()
	{
		var hints = new List<List<CandyObject>>();
		Cell[,] cells = The.gameLogic.cells;
		int w = cells.GetLength(0);
		int h = cells.GetLength(1);

		for (int x = 0; x < w; x++)
		{
			for (int y = 0; y < h; y++)
			{
				Cell cell = cells[x, y];
				if (cell.candy == null || !cell.IsVisible())
				{
					continue;
				}

				List<CandyObject> chain = Chain.CalculateComponent(cell.candy);
				int depth;

				if (Chain.CanBurnChain(chain, cell.candy, out depth))
				{
					hints.Add(chain);
				}
			}
		}

		return hints;
	}

	/// <summary>
	/// Uniform pick over the list from CalculateHints; hints.Count must be above zero.
	/// </summary>
	private static List<CandyObject> GetRandomHint(List<List<CandyObject>> hints)
	{
		List<CandyObject> hint = hints[Random.Range(0, hints.Count)];
		return hint;
	}

	/// <summary>
	/// Restarts the highlight animation on each candy of the chosen hint.
	/// </summary>
	private void UpdateHint()
	{
		foreach (CandyObject candyObject in hint)
		{
			candyObject.StopAnimating();
			candyObject.AnimateIn(2);
		}
	}

	/// <summary>
	/// GlobalLogic.Cheats always runs; the keys below work only when GlobalSetup.cheats is set.
	/// </summary>
	private void Cheats()
	{
		GlobalLogic.Cheats();

		if (!GlobalSetup.cheats)
		{
			return;
		}

		if (Input.GetKeyDown(KeyCode.F2))
		{
			Debug.Log("Locked count = " + locked);
			Debug.Log("Locked fall = " + lockedFall);
			Debug.Log("inputIsBlocked = " + inputIsBlocked);
			foreach (Cell cell in cells)
			{
				CandyObject candyObject = cell.candy;
				if (candyObject != null)
				{
					if (candyObject.IsLocked())
					{
						Debug.Log("Locked " + candyObject);
					}

					if (candyObject.IsLockedSoft())
					{
						Debug.Log("Locked soft " + candyObject);
					}
				}
			}
		}

		if (Utils.GetKeyDown(KeyCode.F11))
		{
			Win();
		}

		// With the extra key argument to Utils.GetKeyDown, F11 uses up all moves and time instead
		// of winning, which starts the lose flow.
		if (Utils.GetKeyDown(KeyCode.F11, false, false, true))
		{
			moves = MoveLimit;
			passedTime = TimeLimit.GetValue();
			GameGuiJelly.instance.Sync();
		}

		if (Utils.GetKeyDown(KeyCode.F12))
		{
			CheatsAi = !CheatsAi;
			MoveLimit = 1000000;
		}

		if (Utils.GetKeyDown(KeyCode.F8))
		{
			Wealth.Add(WealthType.RUBIES, 1000, TransactionType.Cheats);
		}

		// F7 jumps straight through the gate that leads to the next section index, if the current
		// section has one.
		if (Utils.GetKeyDown(KeyCode.F7))
		{
			foreach (Gate gate in The.section.gate)
			{
				if (gate.section == currentSectionIndex + 1)
				{
					MoveToNextSection(gate);
					break;
				}
			}
		}

		if (Utils.GetKeyDown(KeyCode.F6))
		{
			BoosterKillerCandy(3);
		}
	}

	/// <summary>
	/// currentSectionIndex changes before the reachability check, so the check starts from the new
	/// section. It then adds 2 moves, shifts the board offset past the old section, finds the new
	/// input gate, aligns the two gates and rebuilds the grid while ShiftLevel slides the view.
	/// </summary>
	private void MoveToNextSection(Gate gate)
	{
		Section prevSection = The.level.sections[currentSectionIndex];
		if (gate.section >= The.level.sections.Count)
		{
			Debug.LogError("Section index is too big");
			return;
		}

		currentSectionIndex = gate.section;

		Debug.Log("New section " + currentSectionIndex);

		//Check if all Harvets is collectable
		foreach (ItemCount itemCount in TargetCandies)
		{
			// For each unmet target, adds the total Count of every matching generator config and
			// every matching cell config in this and later sections whose depth is not below the
			// current one. A colour matches when equal or when either side is Random. For example,
			// needing 5 with 2 from generators and 2 placed cells gives 4 < 5, and the level is
			// lost.
			if (itemCount.Count > 0)
			{
				int left = 0;

				for (int i = currentSectionIndex; i < The.level.sections.Count; i++)
				{
					Section section = The.level.sections[i];

					if (deep[i] < deep[currentSectionIndex])
					{
						continue;
					}

					List<ItemGeneratorConfig> itemGenerator;
					if (section.itemGenerator.Count > 0)
					{
						itemGenerator = section.itemGenerator;
					}
					else
					{
						itemGenerator = The.level.ItemGenerator;
					}

					foreach (ItemGeneratorConfig iGeneratorConfig in itemGenerator)
					{
						if (iGeneratorConfig.ItemKind == itemCount.ItemKind)
						{
							if (itemCount.Color == iGeneratorConfig.ColorKind ||
							    itemCount.Color == ColorKind.Random || iGeneratorConfig.ColorKind == ColorKind.Random)
							{
								left += iGeneratorConfig.Count;
							}
						}
					}

					for (int column = 0; column < section.numberOfColumns; column++)
					{
						for (int row = 0; row < section.numberOfRows; row++)
						{
							CellConfig cellConfig = GetCellConfig(column, row, section);

							if (cellConfig.Fit(itemCount))
							{
								left++;
							}
						}
					}
				}

				if (left < itemCount.Count)
				{
					lostHarvestNeeded = itemCount.Count;
					lostHarvestLeft = left;
					lostHarvestKind = itemCount.ItemKind;
					lostHarvestColor = itemCount.Color;

					Debug.LogError("It is not possible reach target " + lostHarvestNeeded + "x" + lostHarvestKind + "/" + lostHarvestColor + ". Left only " + lostHarvestLeft);
					Lose(LostCondition.NoPossibleHarvest, ScenesLogic.Replay);
					return;
				}
			}
		}

		MoveLimit += 2;
		GameGuiJelly.instance.Sync();

		// Leaving through a side moves the board by the old section's size plus 2 in that
		// direction, and the new section's water enters from the opposite side. For example,
		// leaving Up from 9 rows subtracts 11 from addShiftRows.
		switch (gate.side)
		{
		case GateSide.Up:
			addShiftRows -= prevSection.numberOfRows + 2;
			inputGateSide = GateSide.Down;
			break;
		case GateSide.Right:
			addShiftColumns += prevSection.numberOfColumns + 2;
			inputGateSide = GateSide.Left;
			break;
		case GateSide.Down:
			addShiftRows += prevSection.numberOfRows + 2;
			inputGateSide = GateSide.Up;
			break;
		case GateSide.Left:
			addShiftColumns -= prevSection.numberOfColumns + 2;
			inputGateSide = GateSide.Right;
			break;
		}

		inputGate = null;
		foreach (Gate gateTo in The.level.sections[currentSectionIndex].gate)
		{
			if (IsInputGate(gateTo.side))
			{
				inputGate = gateTo;
				break;
			}
		}

		if (inputGate == null)
		{
			Debug.LogError("No input gate at "+The.level + " section " + currentSectionIndex);
			return;
		}

		// Along the other axis the new section is offset so its input gate lines up with the exit.
		// For example, leaving Right at coord 3 into a Left input gate at coord 1 adds 2 to
		// addShiftRows.
		switch (gate.side)
		{
		case GateSide.Up:
		case GateSide.Down:
			addShiftColumns += gate.coord - inputGate.coord;
			break;
		case GateSide.Right:
		case GateSide.Left:
			addShiftRows += gate.coord - inputGate.coord;
			break;
		}

		SetupSection();
		ResetHintTimer();
		StartCoroutine(ShiftLevel());
	}

	/// <summary>
	/// Returns whether the level is won, so PreLoseCoroutine can skip the loss. No win is reported
	/// before start, after the end, under CheatsAi, or when PintHelper.WasHacked is set.
	/// </summary>
	private bool CheckWin()
	{
		if (!gameStarted || gameEnded || CheatsAi || PintHelper.WasHacked)
		{
			return false;
		}

		bool win = IsWin();
		if (win)
		{
			Win();
		}

		return win;
	}

	/// <summary>
	/// All three target-item conditions share one rule: every target Count has reached zero or
	/// below.
	/// </summary>
	private bool IsWin()
	{
		bool win = false;
		switch (The.level.WinCondition)
		{
		case WinCondition.None:
			break;
		case WinCondition.Scores:
			if (WinByScores())
			{
				win = true;
			}

			break;
		case WinCondition.DestroyTargetItems:
		case WinCondition.CollectTargetItems:
		case WinCondition.ShowTargetItems:
			if (WinByEmptyTargetItems())
			{
				win = true;
			}

			break;
		case WinCondition.DestroyAllMovingJelly:
			if (WinByDestroyAllMovingJelly())
			{
				win = true;
			}

			break;
		case WinCondition.DestroyAllJelly:
			if (WinByDestroyAllJelly())
			{
				win = true;
			}

			break;
		case WinCondition.DestroyAllChocolate:
			if (WinByDestroyAllChocolate())
			{
				win = true;
			}

			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		return win;
	}

	private bool WinByEmptyTargetItems()
	{
		foreach (ItemCount itemCount in TargetCandies)
		{
			if (itemCount.Count > 0)
			{
				return false;
			}
		}

		return true;
	}

	private bool WinByDestroyAllChocolate()
	{
		return TotalNoOfChocolate <= 0;
	}

	private bool WinByDestroyAllJelly()
	{
		return TotalNoOfJellies <= 0;
	}

	private bool WinByDestroyAllMovingJelly()
	{
		return TotalNoOfMovingJellies <= 0;
	}

	/// <summary>
	/// On time-limited levels a score win only counts once the time has run out; before that the
	/// level keeps running even past the target score.
	/// </summary>
	private bool WinByScores()
	{
		if (The.level.IsTimeLimit)
		{
			if (!IsGameEndedByTimeLimit())
			{
				return false;
			}
		}

		if (score < The.level.TargetScore)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// gameEnded is set before the coroutine starts, so later Win or Lose calls return at once.
	/// </summary>
	private void Win()
	{
		if (gameEnded)
		{
			return;
		}
		
		gameEnded = true;
		BoosterButton.DisableAllButtons();
		
		StartCoroutine(WinCoroutine());
	}

	/// <summary>
	/// Turns each remaining move into bonus points: every loop adds SugarChashMove score at a
	/// random visible cell and spends a move through MakeMove, which lets candies react. The wait
	/// starts at 0.2 s and shrinks by 5% each time (0.19, 0.1805, …).
	/// </summary>
	private IEnumerator WinCoroutine()
	{
		BlockInput();

		float delay = 0.2f;
		while (moves < MoveLimit)
		{
			Vector3 p = Cell.GetTargetPosition(Random.Range(0, The.section.numberOfColumns), minVisibleRow + Random.Range(0, MaxVerticalVisibleRows));
			AddScoreNoMult(ScoresSetup.SugarChashMove, p, GetRandomColor());

			delay *= 0.95f;

			MakeMove();
			GameGuiJelly.instance.AnimateLabel();

			yield return new WaitForSeconds(delay);
		}

		yield return new WaitForSeconds(2);

		LevelComplete();
	}

	/// <summary>
	/// Campaign only: first completion is decided before SetLevelCompleted marks the level, and
	/// both the stats and the reward use that flag. Non-campaign play always counts as having
	/// levels left.
	/// </summary>
	private void LevelComplete()
	{
		if (The.gameKind == GameKind.Campaign)
		{
			bool isFirstComplete = false;
			if (The.progress != null)
			{
				if (!ProgressLogic.IsLevelCompleted(The.level))
				{
					isFirstComplete = true;
				}

				ProgressLogic.SetLevelCompleted(The.level.Campaign, The.level.Index, score);
				int stars = ProgressLogic.GetStars(The.level);

				LevelStat.CollectLevelStat(score, stars, string.Empty, true, !isFirstComplete, usedBoosters);
			}

			GlobalLogic.ApplyReward(The.level, isFirstComplete);
		}

		SoundUtils.PlaySound(SoundFxManager.instance.Win);
		BoosterButton.DisableAllButtons();

		// A campaign win that leaves no level to play completes the game.
		bool levelLeft = The.gameKind != GameKind.Campaign;
		foreach (CampaignConfig config in CampaignSetup.Campaigns.Values)
		{
			levelLeft = levelLeft || config.Levels.Exists(level => !ProgressLogic.IsLevelCompleted(level));
		}
		WinLevelPopup.ShowPopup(levelLeft ? ScenesLogic.QuitGame : (Action)(() => CompletedGamePopup.ShowPopup(ScenesLogic.QuitGame)));
	}

	/// <summary>
	/// Sets off one explodable candy per round, waits for the board to settle, and stops after a
	/// round that finds none or after 1000 rounds.
	/// </summary>
	private IEnumerator WaitForCrash()
	{
		for (int tries = 0; tries < 1000; tries++)
		{
			bool any = false;

			Cell[,] cells = The.gameLogic.cells;
			int w = cells.GetLength(0);
			int h = cells.GetLength(1);

			for (int x = 0; x < w; x++)
			{
				for (int y = 0; y < h; y++)
				{
					Cell cell = cells[x, y];
					CandyObject candy = cell.candy;
					if (candy != null && candy.CanExplode())
					{
						candy.BurnCoroutine(true);
						any = true;
						break;
					}
				}

				if (any)
				{
					break;
				}
			}

			while (!IsReady())
			{
				yield return null;
			}
			
			if (!any)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Called from AfterMove; once a move or time limit is reached it starts the coroutine that
	/// decides the loss.
	/// </summary>
	private void CheckLose()
	{
		if (!gameStarted || gameEnded || CheatsAi)
		{
			return;
		}

		if (IsGameEnded())
		{
			StartCoroutine(CheckLoseCoroutine());
		}
	}

	private bool CanPossiblyFallDown()
	{
		foreach (Cell cell in cells)
		{
			if (cell.candy != null && cell.candy.CanPossiblyFallDown())
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Input stays blocked while the board settles. While a limit holds, it waits for falls to end
	/// and for checkLoseTimer to run out, then either releases on a win or hands over to PreLose
	/// and the booster offer. If a limit stops holding, for example after AddMoves, the loop exits
	/// and play resumes.
	/// </summary>
	private IEnumerator CheckLoseCoroutine()
	{
		if (checkLoseStarted)
		{
			yield break;
		}

		checkLoseStarted = true;

		Debug.Log("CheckLoseCoroutine");

		BlockInput();

		while (IsGameEnded())
		{
			if (CanPossiblyFallDown())
			{
				yield return null;
				continue;
			}

			if (checkLoseTimer.IsEnded())
			{
				if (IsWin())
				{
					UnblockInput();
					checkLoseStarted = false;
					yield break;
				}

				if (IsGameEndedByMoveLimit())
				{
					Debug.Log("IsGameEndedByMoveLimit");
					UnblockInput();
					// The limit is checked again at each stage, since explosions, a win or a
					// bought booster can change it; every path that lets play continue clears
					// checkLoseStarted.
					PreLose(() =>
					        {
						        if (IsGameEndedByMoveLimit())
						        {
							        MayLose(SpellKind.AddMoves, () =>
							                                    {
								                                    if (IsGameEndedByMoveLimit())
								                                    {
									                                    Lose(LostCondition.MovesOut, ScenesLogic.Replay);
								                                    }
								                                    else
								                                    {
									                                    checkLoseStarted = false;
								                                    }
							                                    },
							                                    () =>
							                                    {
								                                    checkLoseStarted = false;
							                                    });
						        }
						        else
						        {
							        checkLoseStarted = false;
						        }
					        });

					yield break;
				}

				if (IsGameEndedByTimeLimit())
				{
					UnblockInput();
					Debug.Log("IsGameEndedByTimeLimit");

					PreLose(() =>
					        {
						        if (IsGameEndedByTimeLimit())
						        {
							        MayLose(SpellKind.AddTime, () =>
							                                   {
								                                   if (IsGameEndedByTimeLimit())
								                                   {
									                                   Lose(LostCondition.TimeOut, ScenesLogic.Replay);
								                                   }
								                                   else
								                                   {
									                                   checkLoseStarted = false;
								                                   }
							                                   },
							                                   () =>
							                                   {
								                                   checkLoseStarted = false;
							                                   });
						        }
						        else
						        {
							        checkLoseStarted = false;
						        }
					        });
					yield break;
				}
			}

			yield return new WaitForSeconds(1);
		}

		UnblockInput();
		checkLoseStarted = false;

		Debug.Log("CheckLoseCoroutine fiish");
	}

	private void PreLose(Action onIfNotWin)
	{
		StartCoroutine(PreLoseCoroutine(onIfNotWin));
	}

	/// <summary>
	/// Blocks input while WaitForCrash sets off leftover explosives; a win caused by them skips the
	/// loss callback.
	/// </summary>
	private IEnumerator PreLoseCoroutine(Action onIfNotWin)
	{
		BlockInput();
		yield return StartCoroutine(WaitForCrash());
		UnblockInput();

		if (!CheckWin())
		{
			onIfNotWin();
		}
	}

	/// <summary>
	/// The Lock is held while the popup is open; both callbacks release it. A spell the player can
	/// cast now is offered directly. Otherwise the buy popup runs, and the spell is cast afterwards
	/// only if it became castable. An armed touch booster is disarmed first, since CastBooster
	/// ignores every cast while one is armed.
	/// </summary>
	private void MayLose(SpellKind spell, Action onNotBuyBooster, Action onBuyBooster)
	{
		this.Lock();
		UnCastBooster();

		Action onFinishUse = () =>
				{
					Unlock();

					if (GlobalLogic.CanCastNow(spell))
					{
						The.gameLogic.CastBooster(spell);
						onBuyBooster();
					}
					else
					{
						onNotBuyBooster();
					}
				};

		// Runs when the spell popup closes: whether a limit is still reached decides which
		// callback runs.
		Action onClose = () =>
				{
					Debug.LogError("onFinishUse Unlock on MayLose");
					Unlock();

					if (IsGameEnded())
					{
						onNotBuyBooster();
					}
					else
					{
						onBuyBooster();
					}
				};

		if (GlobalLogic.CanCastNow(spell))
		{
			SpellPopup.ShowPopup(spell, onClose, false, false, true);
		}
		else
		{
			Debug.Log("BuySpellPopup.ShowPopup");
			BuySpellPopup.ShowPopup(spell, false, onFinishUse);
		}
	}

	internal bool IsGameEnded()
	{
		return IsGameEndedByMoveLimit() || IsGameEndedByTimeLimit();
	}
	
	/// <summary>
	/// Called every settled frame from Update because time can run out without any move being made.
	/// </summary>
	private void CheckLoseTimeLimit()
	{
		if (!gameStarted || gameEnded || CheatsAi)
		{
			return;
		}

		if (IsGameEndedByTimeLimit())
		{
			StartCoroutine(CheckLoseCoroutine());
		}
	}

	private bool IsGameEndedByMoveLimit()
	{
		return The.level.IsMoveLimit && moves >= MoveLimit;
	}

	private bool IsGameEndedByTimeLimit()
	{
		return The.level.IsTimeLimit && passedTime >= TimeLimit;
	}

	/// <summary>
	/// gameEnded is set first so a later Win cannot run. The life-lost popup opens first and leads
	/// to the lose-level popup, which is given afterLoseAction.
	/// </summary>
	public override void Lose(LostCondition lostCondition, Action afterLoseAction)
	{
		if (gameEnded)
		{
			return;
		}
		
		gameEnded = true;
		BoosterButton.DisableAllButtons();
		
		GlobalLogic.UpdateTimesFailed();

		SoundUtils.PlaySound(SoundFxManager.instance.GameFailed);

		LiveLostPopup.ShowPopup(lostCondition, () => LoseLevelPopup.ShowPopup(lostCondition, afterLoseAction));
	}

	public bool IsReady()
	{
		return isReady;
	}

	/// <summary>
	/// An empty board, or one where every candy is Ready, not falling and not locked, counts as
	/// ready; the first busy candy stops the scan.
	/// </summary>
	public void CalculateIsReady()
    {
      	isReady = true;
		foreach (Cell cell in cells)
		{
			CandyObject candy = cell.candy;
			if (candy != null)
			{
				if (!candy.Ready || candy.CanFallDown() || candy.IsLocked())
				{
					isReady = false;
					return;
				}
			}
		}
    }

	/// <summary>
	/// False for out-of-range columns and while any Lock is held; empty cells do not count against
	/// readiness.
	/// </summary>
	public bool IsReadyColumn(int column)
	{
		if (column < 0 || column >= The.section.numberOfColumns || !IsUnlocked())
		{
			return false;
		}
		for (int i = 0; i < The.section.numberOfRows; i ++)
		{
			if (cells[i, column].candy != null && !cells[i, column].candy.Ready)
			{
				return false;
			}
		}

		return true;
	}
	
	private void CheckBurn()
	{
		foreach (Cell cell in cells)
		{
			if (cell.candy != null)
			{
				cell.candy.CheckBurn();
			}
		}
	}

	/// <summary>
	/// Three passes per frame. Empty generator cells spawn. Then candies fall straight, scanning up
	/// from the second-to-last row so a candy can drop into space freed lower down in the same
	/// frame. Last, candies that cannot fall straight try to move diagonally.
	/// </summary>
	private void Fall()
	{
		for (int column = 0; column < The.section.numberOfColumns; column++)
		{
			for (int row = 0; row < The.section.numberOfRows; row++)
			{
				Cell cell = cells[row, column];
				if (cell.IsGenerator)
				{
					if (cell.candy == null && cell.CanMove())
					{
						AddNewCandy(cell);
						SoundFxManager.instance.PlaySpawn();
					}

					break;
				}
			}
		}

		// Allows at most one diagonal move per column per frame; a busy candy also closes its
		// column for this frame.
		bool[] diagFalled = new bool[The.section.numberOfColumns];
		for (int row = The.section.numberOfRows - 2; row >= 0; row--)
		{
			for (int column = 0; column < The.section.numberOfColumns; column++)
			{
				if (!diagFalled[column])
				{
					Cell cell = cells[row, column];
					if (cell.candy != null && cell.candy.CanFallDown())
					{
						if (!cell.candy.IsUnlockedAndReadyOnProgress())
						{
							continue;
						}

						if (cell.candy.CheckAndFallDown())
						{
						}
					}
				}
			}
		}

		for (int row = The.section.numberOfRows - 2; row >= 0; row--)
		{
			for (int column = 0; column < The.section.numberOfColumns; column++)
			{
				if (!diagFalled[column])
				{
					Cell cell = cells[row, column];
					if (cell.candy != null && cell.candy.CanFallDiagonal() && !cell.candy.CanFallDown())
					{
						if (!cell.candy.IsUnlockedAndReadyOnProgress())
						{
							diagFalled[column] = true;
						}
						else
						{
							if (cell.candy.CheckFallDiagonal())
							{
								diagFalled[column] = true;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// A column's queued items come first, then the generator config furthest behind its rate, then
	/// a random normal candy if the level allows it. If none applies the cell stays empty, though
	/// generated still counts the attempt.
	/// </summary>
	private void AddNewCandy(Cell cell)
	{
		generated++;
		ItemGeneratorConfig mostNeededConfig = null;
		int mostNoOfGenerated = 0;

		List<ItemCount> candySchedule = scheduledGenerator[cell.column];
		if (candySchedule.Count > 0)
		{
			cell.FillCandy(-1, candySchedule[0].ItemKind, candySchedule[0].Color);
			// Decrements the queued ItemCount object itself and drops it from the queue once its
			// Count reaches zero.
			candySchedule[0].Count--;
			if (candySchedule[0].Count <= 0)
			{
				candySchedule.RemoveAt(0);
			}

			return;
		}

		List<ItemGeneratorConfig> itemGenerator;
		if (The.section.itemGenerator.Count > 0)
		{
			itemGenerator = The.section.itemGenerator;
		}
		else
		{
			itemGenerator = The.level.ItemGenerator;
		}

		// Each config's ideal count is generated / max(1, Interval); the largest positive
		// shortfall wins and ties keep the earlier config. For example, Interval 10 with generated
		// 25 and Generated 1 gives an ideal 2 and a shortfall 1, so that item spawns. Configs at
		// their Count are skipped.
		foreach (ItemGeneratorConfig itemGeneratorConfig in itemGenerator)
		{
			if (itemGeneratorConfig.Generated == itemGeneratorConfig.Count)
			{
				continue;
			}

			int idealGenerated = generated / Mathf.Max(1, itemGeneratorConfig.Interval);

			if (idealGenerated - itemGeneratorConfig.Generated > mostNoOfGenerated)
			{
				mostNoOfGenerated = idealGenerated - itemGeneratorConfig.Generated;
				mostNeededConfig = itemGeneratorConfig;
			}
		}

		if (mostNeededConfig != null)
		{
			cell.FillCandy(-1, mostNeededConfig.ItemKind, mostNeededConfig.ColorKind);
			mostNeededConfig.Generated++;
		}
		else if (The.level.generateNormalCandies)
		{
			cell.FillCandy(-1, ItemKind.Normal, ColorKind.Random);
		}
	}

	/// <summary>
	/// Children go under CandiesHolder so they move with ShiftLevel; scale is reset to one after
	/// parenting.
	/// </summary>
	public GameObject AddChild(GameObject prefab, Vector3 localPosition)
	{
		if (prefab == null)
		{
			Debug.LogError("Adding child failed! Prefab is null!");
			return null;
		}

		var candyGo = Instantiate(prefab) as GameObject;
		candyGo.transform.parent = CandiesHolder;
		candyGo.transform.localPosition = localPosition;
		candyGo.transform.localScale = Vector3.one;

		return candyGo;
	}

	/// <summary>
	/// A non-zero section colour count overrides the level's.
	/// </summary>
	public int GetNumberOfColors()
	{
		if (The.section.numberOfColors != 0)
		{
			return The.section.numberOfColors;
		}

		return The.level.numberOfColours;
	}

	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so with 5 colours this returns 1 to
	/// 5.
	/// </summary>
	public ColorKind GetRandomColor()
	{
		return (ColorKind)Random.Range(1, GetNumberOfColors() + 1);
	}
	
	/// <summary>
	/// Returns values from 1 up to harvest.Length - 1.
	/// </summary>
	public ColorKind GetRandomHarvestColor()
	{
		return (ColorKind)Random.Range(1, GamePrefabs.instance.harvest.Length);
	}

	/// <summary>
	/// Only collects the in-bounds neighbours; they are processed together in the next
	/// KillNeighbours.
	/// </summary>
	public void OnNeighbourKilled4(int column, int row)
	{
		foreach (XY pos in Neighbours4)
		{
			Cell cell = GetCell(column + pos.x, row + pos.y);
			if (cell != null)
			{
				killedNeighbours.Add(cell);
			}
		}
	}

	public void OnNeighbourKilled8(int column, int row)
	{
		foreach (XY pos in Neighbours8)
		{
			Cell cell = GetCell(column + pos.x, row + pos.y);
			if (cell != null)
			{
				killedNeighbours.Add(cell);
			}
		}
	}

	public void AddScoreNoMult(int scores, GameObject context, ColorKind colorKind)
	{
		AddScoreNoMult(scores, context.transform.position, colorKind);
	}

	public void AddScoreNoMult(int scores, Vector3 position, ColorKind colorKind)
	{
		if (scores != 0)
		{
			score += scores;
			GameGuiJelly.instance.Sync();
			GuiBase.SpawnColoredText(position, scores,(int) colorKind);
		}
	}

	/// <summary>
	/// Adds the score unchanged, the same as AddScoreNoMult.
	/// </summary>
	public void AddScore(int scores, GameObject context, ColorKind colorKind)
	{
		AddScoreNoMult(scores, context, colorKind);
	}

	/// <summary>
	/// Every destroyed candy feeds the refill stars. A destroyed hint candy drops the hint. Under
	/// DestroyTargetItems each matching target entry is decreased, and under ShowTargetItems the
	/// entry grows back because the item has left the board.
	/// </summary>
	public void OnDestroyCandy(CandyObject candy)
	{
		AddRefillStars(1, candy);

		if (hint.Contains(candy))
		{
			CancelHint();
			ResetHintTimer();
		}

		if (The.level.WinCondition == WinCondition.DestroyTargetItems)
		{
			foreach (ItemCount itemCount in TargetCandies)
			{
				if (candy.Fit(itemCount))
				{
					itemCount.Decrease();
					UpdateGoal();
				}
			}
		}

		CheckShowTargetItemOnDestroy(candy);
	}

	public void AddTargetItem(ItemKind itemKind)
	{
		if (The.level.WinCondition == WinCondition.DestroyTargetItems)
		{
			foreach (ItemCount itemCount in TargetCandies)
			{
				if (itemCount.ItemKind == itemKind)
				{
					itemCount.Decrease();
					UpdateGoal();
				}
			}
		}
	}

	/// <summary>
	/// Under ShowTargetItems the target counts items still to be shown, so losing one raises the
	/// count again; CheckShowTargetItemsOnCreate lowers it.
	/// </summary>
	public void CheckShowTargetItemOnDestroy(CandyObject candy)
	{
		if (The.level.WinCondition == WinCondition.ShowTargetItems)
		{
			foreach (ItemCount itemCount in TargetCandies)
			{
				if (candy.Fit(itemCount))
				{
					itemCount.Count ++;

					UpdateGoal();
				}
			}
		}
	}

	public void OnCreateCandy(CandyObject candy)
	{
		CheckShowTargetItemsOnCreate(candy);
	}

	public void CheckShowTargetItemsOnCreate(CandyObject candy)
	{
		if (The.level.WinCondition == WinCondition.ShowTargetItems)
		{
			foreach (ItemCount itemCount in TargetCandies)
			{
				if (candy.Fit(itemCount))
				{
					itemCount.Decrease();

					Debug.Log("Left " + itemCount);

					UpdateGoal();
				}
			}
		}
	}

	private void UpdateGoal()
	{
		GameGuiJelly.instance.Sync();
	}

	/// <summary>
	/// Each target entry the collected candy fits is lowered by one, so overlapping entries all
	/// count the same harvest.
	/// </summary>
	public void OnHarvestCollected(CandyObject candy)
	{
		if (The.level.WinCondition == WinCondition.CollectTargetItems)
		{
			ItemKind kind = candy.GetKind();
			ColorKind color = candy.GetColor();

			Debug.Log("Collected:" + kind + " color:" + color);
			foreach (ItemCount itemCount in TargetCandies)
			{
				if (candy.Fit(itemCount))
				{
					itemCount.Count--;

					Debug.Log("Left " + itemCount);

					UpdateGoal();
					SoundUtils.PlaySound(SoundFxManager.instance.HarvestCollected);
				}
			}
		}
	}

	public void BoosterTimeFreeze()
	{
		timerScale = 0.5f;
	}

	public void BoosterAddTime(int seconds)
	{
		TimeLimit += seconds;
		Debug.Log("Now time: " + TimeLimit);
		GameGuiJelly.instance.Sync();
	}

	public void BoosterAddMoves(int movesToAdd)
	{
		MoveLimit += movesToAdd;
		Debug.Log("Now moves: " + MoveLimit);
		GameGuiJelly.instance.Sync();
	}

	/// <summary>
	/// Arms the killer touch: radius 1 hits one cell, 2 a 3x3 square and 3 a 5x5 square around the
	/// touched cell.
	/// </summary>
	public void BoosterKillerCandy(int radius)
	{
		killerRadius = radius;
		SetCustomTouchCallback(KillerCallback, SpellKind.QuadKiller);
	}

	/// <summary>
	/// Leaving the default clears the armed spell, and the previous spell's button is reset when
	/// the spell changes.
	/// </summary>
	private void SetCustomTouchCallback(Func<Cell, bool> customTouchCallback, SpellKind newSpellKind = SpellKind.None)
	{
		if (customTouchSpell != newSpellKind)
		{
			BoosterButton.SetBoosterState(customTouchSpell, false);
		}
		customTouchSpell = newSpellKind;
		CustomTouch = customTouchCallback;
	}

	/// <summary>
	/// Always returns true. The booster is spent and disarmed only if some cell in the square
	/// reacted; otherwise it stays armed. Radius 1 is charged as Killer and any larger radius as
	/// QuadKiller.
	/// </summary>
	private bool KillerCallback(Cell cell)
	{
		if (ActivateKiller(cell))
		{
			if (killerRadius == 1)
			{
				OnBoosterUsed(SpellKind.Killer);
			}
			else
			{
				OnBoosterUsed(SpellKind.QuadKiller);
			}

			SetCustomTouchCallback(null);
		}

		return true;
	}

	private bool ActivateKiller(Cell cell)
	{
		bool any = false;
		// Every cell in the square is tried, even after one succeeds, because ActivateKiller is
		// called before the ||.
		for (int x = -killerRadius + 1; x <= killerRadius - 1; x++)
		{
			for (int y = -killerRadius + 1; y <= killerRadius - 1; y++)
			{
				Cell neighbourCell = GetCell(cell.column + x, cell.row + y);
				if (neighbourCell != null)
				{
					any = neighbourCell.ActivateKiller() || any;
				}
			}
		}

		return any;
	}

	/// <summary>
	/// Lock and Unlock are nested, so every Lock needs its own Unlock before IsUnlocked turns true.
	/// </summary>
	public void Lock()
	{
		locked++;
	}

	public void Unlock()
	{
		locked--;
		if (locked < 0)
		{
			Debug.LogError("locked < 0");
		}
	}

	public bool IsUnlocked()
	{
		return locked == 0;
	}

	public void BlockInput()
	{
		inputIsBlocked++;
		ResetLoseTimer();
	}

	public void ResetLoseTimer()
	{
		checkLoseTimer = new Timer(1);
	}

	/// <summary>
	/// The lose timer restarts only while input is still blocked after the decrement.
	/// </summary>
	public void UnblockInput()
	{
		inputIsBlocked--;
		if (inputIsBlocked > 0)
		{
			ResetLoseTimer();
		}

		if (inputIsBlocked < 0)
		{
			Debug.LogError("inputIsBlocked < 0");
		}
	}

	public bool IsInputLocked()
	{
		return inputIsBlocked > 0;
	}

	public void LockFall()
	{
		lockedFall++;
	}

	public void UnlockFall()
	{
		lockedFall--;
		if (lockedFall < 0)
		{
			Debug.LogError("lockedFall < 0");
		}
	}

	private bool IsFallLocked()
	{
		return lockedFall > 0;
	}

	/// <summary>
	/// Cell sprites are named after their enum value; Normal cells use "Block". Unknown kinds log
	/// and return an empty name.
	/// </summary>
	public static string GetSpriteCell(CellKind startItem, ColorKind startColor = ColorKind.Random)
	{
		switch (startItem)
		{
		case CellKind.Normal:
			return "Block";
		case CellKind.Jelly:
		case CellKind.JellyDouble:
		case CellKind.Jelly3:
		case CellKind.Jelly4:
		case CellKind.Chocolate:
		case CellKind.MovingJelly:
			return startItem.ToString();
		}

		Debug.LogError("Unknown start item:" + startItem);

		return string.Empty;
	}

	/// <summary>
	/// Coloured items append the colour name, so Normal with the default colour gives
	/// "NormalRandom". Jelly, Chocolate and MovingJelly items reuse the cell sprite names.
	/// </summary>
	public static string GetSprite(ItemKind startItem, ColorKind startColor = ColorKind.Random)
	{
		switch (startItem)
		{
		case ItemKind.None:
			return string.Empty;
		case ItemKind.Obstacle:
		case ItemKind.Toy:
		case ItemKind.Animal:
			return startItem.ToString();
		case ItemKind.Bomb:
		case ItemKind.Normal:
		case ItemKind.Diamond:
		case ItemKind.Harvest:
			return startItem + startColor.ToString();
		case ItemKind.Score:
			return "Score";
		case ItemKind.Jelly:
			return CellKind.Jelly.ToString();
		case ItemKind.Chocolate:
			return CellKind.Chocolate.ToString();
		case ItemKind.MovingJelly:
			return CellKind.MovingJelly.ToString();
		}

		Debug.LogError("Unknown start item:" + startItem);

		return string.Empty;
	}

	/// <summary>
	/// Returns the friend's stored score for this level, or 0 when the level is null or any step of
	/// the lookup is missing.
	/// </summary>
	public int GetScore(FriendInfo thisFriendInfo, LevelConfig levelConfig)
	{
		if (levelConfig == null)
		{
			return 0;
		}

		Campaign campaign = levelConfig.Campaign;
		int level = levelConfig.Index;

		if (thisFriendInfo.friendInfoResponse != null &&
		    thisFriendInfo.friendInfoResponse.campaigns != null &&
		    thisFriendInfo.friendInfoResponse.campaigns.levels != null &&
		    thisFriendInfo.friendInfoResponse.campaigns.levels.ContainsKey(campaign) &&
		    thisFriendInfo.friendInfoResponse.campaigns.levels[campaign].levelScores != null &&
		    thisFriendInfo.friendInfoResponse.campaigns.levels[campaign].levelScores.ContainsKey(level))
		{
			return thisFriendInfo.friendInfoResponse.campaigns.levels[campaign].levelScores[level];
		}

		return 0;
	}

	/// <summary>
	/// Holds all four locks while sliding. The row target is followRow + addShiftRows measured in
	/// Cell.height units; columns use one unit per cell and are negated. It moves at
	/// LevelShiftSpeed per second until within 0.0001.
	/// </summary>
	private IEnumerator ShiftLevel()
	{
		CalculateBounds();

		LockTimer();
		this.Lock();
		LockFall();
		BlockInput();
		while (true)
		{
			float needShiftRows = followRow + addShiftRows;
			float currentShiftRows = (CandiesHolder.transform.localPosition.y - originalCandiesHolderPosition.y) / Cell.height;
			float needShiftColumns = -(followColumn + addShiftColumns);
			float currentShiftColumns = CandiesHolder.transform.localPosition.x - originalCandiesHolderPosition.x;

			Vector2 need = new Vector2(needShiftColumns, needShiftRows);
			Vector2 current = new Vector2(currentShiftColumns, currentShiftRows);

			if (Vector2.Distance(need, current) > 0.0001f)
			{
				CandiesHolder.transform.localPosition = Vector3.MoveTowards(CandiesHolder.transform.localPosition, originalCandiesHolderPosition + new Vector3(need.x, need.y * Cell.height),
				                                                            Time.deltaTime * LevelShiftSpeed);
			}
			else
			{
				break;
			}

			yield return null;
		}

		Unlock();
		UnlockTimer();
		UnlockFall();
		UnblockInput();
	}

	/// <summary>
	/// The whole section is treated as visible, and the follow point is its centre: 9 rows and 7
	/// columns give followRow 4 and followColumn 3.
	/// </summary>
	private void CalculateBounds()
	{
		minVisibleRow = 0;
		maxVisibleRow = The.section.numberOfRows - 1;

		followRow = The.section.numberOfRows / 2;
		followColumn = The.section.numberOfColumns / 2;
	}

	private int GetComboScore(List<CandyObject> chain)
	{
		int score = 0;
		foreach (CandyObject candyObject in chain)
		{
			score += candyObject.GetObjectEstimatedScore();
		}

		return score;
	}

	/// <summary>
	/// Keeps the first chain with the highest summed estimate; an empty list returns null.
	/// </summary>
	private List<CandyObject> GetBestHint(List<List<CandyObject>> hints)
	{
		int score = int.MinValue;
		List<CandyObject> best = null;
		foreach (List<CandyObject> hint in hints)
		{
			int curScore = GetComboScore(hint);
			if (curScore > score)
			{
				score = curScore;
				best = hint;
			}
		}

		return best;
	}

	/// <summary>
	/// Acts only under CheatsAi or for a bot with free input and no popup, burning the best chain.
	/// On time-limited levels each AI move also adds 2 seconds to passedTime.
	/// </summary>
	private void ProcessAI(List<List<CandyObject>> hints)
	{
		if (CheatsAi || (
			    GlobalSetup.bot &&
		        !IsInputLocked() &&
		        !IngamePopup.PopupsShown()))
		{
			List<CandyObject> best = GetBestHint(hints);
			if (best != null)
			{
				Chain.chain = best;
				Chain.CheckAndBurn(best[0]);
				if (The.level.IsTimeLimit)
				{
					passedTime += 2;
				}
			}
		}
	}

	/// <summary>
	/// Only AirBalloon and CrossRocket have an AI choice here; any other spell leads to no action.
	/// </summary>
	private void ProcessAI(SpellKind spell)
	{
		if (CheatsAi || (
			    GlobalSetup.bot &&
		        !IsInputLocked() &&
		        !IngamePopup.PopupsShown() && GlobalLogic.GetBoosterCount(spell) > 0))
		{
			
			List<CandyObject> best = null;
			switch (spell)
			{
			case SpellKind.AirBalloon:
				{
					// Picks the colour with the highest total estimated score among the colours of
					// visible candies. The cell kept is the last matching one found.
					int bestscore = int.MinValue;
					Cell bestCell = null;
					for (int color = 1; color <= GetNumberOfColors(); color++)
					{
						int score = 0;
						Cell newBestCell = null;
						Cell[,] thisCells = The.gameLogic.cells;
						int columnCount = thisCells.GetLength(0);
						int rowCount = thisCells.GetLength(1);

						for (int x = 0; x < columnCount; x++)
						{
							for (int y = 0; y < rowCount; y++)
							{
								Cell cell = thisCells[x, y];
								if (cell.IsVisible())
								{
									BaseColorCandy BaseColorCandy = cell.candy as BaseColorCandy;
									if (BaseColorCandy != null && BaseColorCandy.FitColor((ColorKind)color))
									{
										newBestCell = cell;
										score += BaseColorCandy.GetObjectEstimatedScore();
									}
								}
							}
						}

						if (newBestCell != null && score > bestscore)
						{
							bestscore = score;
							bestCell = newBestCell;
						}
					}

					if (bestCell != null)
					{
						BoosterAirBalloonCallback(bestCell);
						if (The.level.IsTimeLimit)
						{
							passedTime += 2;
						}
					}

					break;
				}
			// Scores every cell as a cross centre from the candies in its row and column out to
			// the farthest edge. For example, on a 9x9 board at (0,0) the limit is 9, so offsets 1
			// to 8 reach both full lines. The first highest score wins.
			case SpellKind.CrossRocket:
				{
					int bestscore = int.MinValue;
					int bestColumn = 0;
					int bestRow = 0;
					for (int x = 0; x < The.section.numberOfColumns; x++)
					{
						for (int y = 0; y < The.section.numberOfRows; y++)
						{
							List<CandyObject> candies = new List<CandyObject>();
							int limit = Mathf.Max(y, x, The.section.numberOfRows - y, The.section.numberOfColumns - x);
							for (int i = 1; i < limit; i++)
							{
								CandyObject candyObject = this.GetCandy(x, y + i);
								if (candyObject != null)
								{
									candies.Add(candyObject);
								}

								candyObject = this.GetCandy(x, y - i);
								if (candyObject != null)
								{
									candies.Add(candyObject);
								}

								candyObject = this.GetCandy(x + i, y);
								if (candyObject != null)
								{
									candies.Add(candyObject);
								}

								candyObject = this.GetCandy(x - i, y);
								if (candyObject != null)
								{
									candies.Add(candyObject);
								}
							}

							CandyObject cand = this.GetCandy(x, y);
							if (cand != null)
							{
								candies.Add(cand);
							}

							int score = GetComboScore(candies);
							if (score > bestscore)
							{
								bestscore = score;
								best = candies;
								bestColumn = x;
								bestRow = y;
							}
						}
					}

					if (best != null)
					{
						BoosterCrossRocketCallback(GetCell(bestColumn, bestRow));
						if (The.level.IsTimeLimit)
						{
							passedTime += 2;
						}
					}

					break;
				}
			}
		}
	}

	/// <summary>
	/// Called at the start and end of each move. Queued activations and neighbour notices skip
	/// cells burned this move, and all three sets are then cleared so nothing carries into the next
	/// move.
	/// </summary>
	private void KillNeighbours()
	{
		foreach (CandyObject candyObject in scheduledActivations)
		{
			if (!burned.Contains(candyObject.Cell))
			{
				candyObject.Activate(1, BurnKind.Splash);
			}
		}

		foreach (var neighbour in killedNeighbours)
		{
			if (!burned.Contains(neighbour))
			{
				neighbour.OnNeighbourKilled();
			}
		}

		killedNeighbours.Clear();
		burned.Clear();
		scheduledActivations.Clear();
	}

	public void AddToBurned(Cell cell)
	{
		burned.Add(cell);
	}

	public void ScheduleGenerator(int column, ItemCount itemCount)
	{
		scheduledGenerator[column].Add(itemCount);
	}

	public override bool IsGamePlaying()
	{
		return gameStarted && !gameEnded && !checkLoseStarted;
	}

	/// <summary>
	/// Touch spells (AirBalloon, CrossRocket, QuadKiller) are only armed here and their button is
	/// marked active; their charge is taken when a cell is touched. The other spells act and are
	/// charged at once.
	/// </summary>
	public override void CastBooster(SpellKind spellKind)
	{
		Debug.Log("a"+spellKind);
		
		if (CustomTouch != null)
		{
			return;
		}

		if (!gameStarted || gameEnded)
		{
			Debug.Log("Not casting spell:" + spellKind + " because game ended!");
			return;
		}

		if (GlobalLogic.GetBoosterCount(spellKind) == 0)
		{
			Debug.LogError("Not casting booster = 0: " + spellKind);
			return;
		}

		SoundUtils.PlaySound(SoundFxManager.instance.BoosterSelected);

		bool cancelled = false;
		bool used = false;
		switch (spellKind)
		{
		case SpellKind.AirBalloon:
			SetCustomTouchCallback(BoosterAirBalloonCallback, SpellKind.AirBalloon);
			break;
		case SpellKind.CrossRocket:
			SetCustomTouchCallback(BoosterCrossRocketCallback, SpellKind.CrossRocket);
			break;
		case SpellKind.QuadKiller:
			BoosterKillerCandy(2);
			break;
		// Shuffle is charged even when a shuffle is already running.
		case SpellKind.Shuffle:
			if (!shuffling)
			{
				BoosterShuffle();
				used = true;
			}
			else
			{
				used = true;
			}

			break;
		case SpellKind.TimeFreeze:
			BoosterTimeFreeze();
			used = true;
			break;
		case SpellKind.AddMoves:
			BoosterAddMoves(10);
			used = true;
			break;
		case SpellKind.AddTime:
			BoosterAddTime(30);
			used = true;
			break;
		default:
			Debug.LogError("Unknown booster " + spellKind);
			break;
		}

		if (!cancelled)
		{
			if (used)
			{
				Debug.Log("Booster was used:" + spellKind);
				OnBoosterUsed(spellKind);
			}
			else
			{
				Debug.Log("Booster was not used yet:" + spellKind);
				BoosterButton.SetBoosterState(spellKind, true);
			}
		}
		else
		{
			OnBoosterCancelled(spellKind);
		}
	}

	private void OnBoosterCancelled(SpellKind spellKind)
	{
		Debug.Log("Booster was cancelled:" + spellKind);

		SetCustomTouchCallback(null);
	}

	private void BoosterShuffle()
	{
		Shuffle();
		GameGuiJelly.instance.Sync();
	}

	/// <summary>
	/// Every charge counts toward the level's booster stats and removes one from the stock.
	/// </summary>
	private void OnBoosterUsed(SpellKind spellKind)
	{
		usedBoosters++;

		SoundFxManager.instance.PlaySpell(spellKind);
		GlobalLogic.AddBoosterCount(spellKind, -1);
		SyncRefillStars();
	}

	/// <summary>
	/// Activates the centre first, then one step further along all four directions every 0.1 s. The
	/// limit includes one step past the farthest edge; off-board positions do nothing. It ends with
	/// MakeMove, so the rocket counts as a move.
	/// </summary>
	private IEnumerator CrossRocketCoroutine(int column, int row)
	{
		this.Lock();
		LockFall();

		GameObject rocket = AddChild(GamePrefabs.instance.rocket, GetCell(column, row).localPosition);
		CandyObject candy = GetCandy(column, row);
		if (candy != null)
		{
			candy.Activate(1, BurnKind.Splash);
		}

		int limit = Mathf.Max(row, column, The.section.numberOfRows - row, The.section.numberOfColumns - column) + 1;
		for (int i = 1; i < limit; i++)
		{
			ActivateAt(column, row + i);
			ActivateAt(column, row - i);
			ActivateAt(column + i, row);
			ActivateAt(column - i, row);
			yield return new WaitForSeconds(0.1f);
		}

		Destroy(rocket);

		Unlock();
		UnlockFall();

		MakeMove();
	}

	/// <summary>
	/// An empty cell in the rocket's path has its content cleared instead.
	/// </summary>
	private void ActivateAt(int column, int row)
	{
		CandyObject candy = GetCandy(column, row);
		if (candy != null)
		{
			candy.Activate(1, BurnKind.Splash);
		}
		else
		{
			Cell cell = GetCell(column, row);
			if (cell != null)
			{
				cell.ClearContent();
			}
		}
	}

	/// <summary>
	/// Returns false for invisible cells. A visible cell without a coloured candy returns true but
	/// leaves the balloon armed and unspent.
	/// </summary>
	private bool BoosterAirBalloonCallback(Cell cell)
	{
		if (!cell.IsVisible())
		{
			return false;
		}

		if (cell.candy is BaseColorCandy)
		{
			Balloon.ActivateCandiesWithColor(cell.candy.GetColor());

			SetCustomTouchCallback(null);
			OnBoosterUsed(SpellKind.AirBalloon);
		}

		return true;
	}

	private bool BoosterCrossRocketCallback(Cell cell)
	{
		StartCoroutine(CrossRocketCoroutine(cell.column, cell.row));

		OnBoosterUsed(SpellKind.CrossRocket);

		SetCustomTouchCallback(null);
		return true;
	}

	private void BoosterDestroyAllCages()
	{
		foreach (CandyObject candy in GetVisibleCandies())
		{
			candy.RemoveCage();
		}
	}

	public void ScheduleActivation(CandyObject candy)
	{
		scheduledActivations.Add(candy);
	}

	/// <summary>
	/// Walks rows minVisibleRow to maxVisibleRow, which CalculateBounds sets to the whole section.
	/// </summary>
	public List<CandyObject> GetVisibleCandies()
	{
		List<CandyObject> result = new List<CandyObject>();
		for (int row = minVisibleRow; row <= maxVisibleRow; row++)
		{
			for (int column = 0; column < The.section.numberOfColumns; column++)
			{
				Cell cell = GetCell(column, row);
				if (cell.candy != null)
				{
					result.Add(cell.candy);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// While a refill booster is owned the counter stays at zero. Otherwise each destroyed block
	/// adds a star, and going past StarsToRefillBooster grants a temporary refill booster and
	/// resets the count. For example, with 20 stars needed the 21st block grants it.
	/// </summary>
	public void AddRefillStars(int blocks, CandyObject candy)
	{
		if (gameEnded)
		{
			return;
		}

		if (GlobalLogic.GetBoosterCount(ScoresSetup.RefillSpell) > 0)
		{
			refillStars = 0;
			return;
		}

		int diff = blocks;
		refillStars += diff;
		if (refillStars > ScoresSetup.StarsToRefillBooster)
		{
			refillStars = 0;
			SoundUtils.PlaySound(SoundFxManager.instance.BombBoosterIsFull);
			GlobalLogic.AddTempBooster(ScoresSetup.RefillSpell, 1);
		}
		else
		{
			SoundUtils.PlaySound(SoundFxManager.instance.bombBoosterFillingIn);
		}

		GameGuiJelly.AnimateStar(blocks, candy, () =>
		                                        {
			                                        SyncRefillStars();
		                                        });
	}

	/// <summary>
	/// Shows progress as a fraction: 10 of 20 stars gives 0.5.
	/// </summary>
	public void SyncRefillStars()
	{
		BoosterButton.SetBoosterProgress(ScoresSetup.RefillSpell, 1f * refillStars / ScoresSetup.StarsToRefillBooster);
	}

	public int MaxSize
	{
		get { return The.section.numberOfColumns > The.section.numberOfRows ? The.section.numberOfColumns : The.section.numberOfRows; }
	}

	public void OnWaterFlood(int x, int y)
	{
		Cell cell = GetCell(x, y);
		if (cell != null && cell.candy != null)
		{
			cell.candy.OnWaterFlood();
		}
	}

	/// <summary>
	/// Opens all exit-gate locks once the last counted key or harvest item is collected.
	/// </summary>
	public void OnKeyCollected()
	{
		gateLockCount--;
		if (gateLockCount == 0)
		{
			SoundUtils.PlaySound(SoundFxManager.instance.LockOpened);
			foreach (GameObject gameObject in gateLock)
			{
				Destroy(gameObject);
			}
			
			gateLock.Clear();
		}
	}

	public void UnCastBooster()
	{
		SetCustomTouchCallback(null);
	}

	/// <summary>
	/// Counts since the current section was set up.
	/// </summary>
	public int GetKilledCandies(ColorKind colorKind)
	{
		return killedColors[(int)colorKind];
	}

	/// <summary>
	/// Every candy on the board is told about each normal candy kill.
	/// </summary>
	public void OnNormalCandyKilled(ColorKind colorKind)
	{
		killedColors[(int)colorKind]++;
		
		foreach (Cell cell in cells)
		{
			if (cell.candy != null)
			{
				cell.candy.OnSomeCandyKilled();
			}
		}
	}

	/// <summary>
	/// Cell offset in columns (x) and rows (y), used by the neighbour tables.
	/// </summary>
	public struct XY
	{
		internal int x;
		internal int y;
	}
}
