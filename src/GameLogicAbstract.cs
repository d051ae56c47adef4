using System;
using UnityEngine;

public abstract class GameLogicAbstract : MonoBehaviour
{
	public LevelConfig DevLevel;

	internal pint score;
	internal int moves;
	internal pint MoveLimit;
	/// <summary>
	/// Raised by each burned chain and read as the x2count of its score; reset one second after the
	/// board settles, so only quick moves keep it.
	/// </summary>
	internal int scoreMult;

	public abstract void Lose(LostCondition lostCondition, Action afterLoseAction);
	public abstract bool IsGamePlaying();
	public abstract void CastBooster(SpellKind spellKind);

	protected void ResetScoreMult()
	{
		scoreMult = 0;
	}
}
