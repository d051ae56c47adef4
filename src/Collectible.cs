/// <summary>
/// A harvest, toy, animal or key: it falls, doesn't join chains and takes no hit but on its cage.
/// Resting on a collector cell or at the bottom of its column it is collected toward the targets;
/// a key or harvest of the section's start board also counts down the gate locks.
/// </summary>
public class Collectible : BaseColorCandy
{
	private bool locksGate;

	internal override void Init(CellConfig config)
	{
		base.Init(config);
		locksGate = kind == ItemKind.Key || kind == ItemKind.Harvest;
	}

	public override void CheckBurn()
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

	internal override bool Kill(int score)
	{
		return false;
	}
}
