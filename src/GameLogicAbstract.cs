using System;
using UnityEngine;

public abstract class GameLogicAbstract : MonoBehaviour
{
	public LevelConfig DevLevel;

	internal int score;
	internal int moves;
	internal int MoveLimit;

	public abstract void Lose(LostCondition lostCondition, Action afterLoseAction);
	public abstract bool IsGamePlaying();
	public abstract void CastBooster(SpellKind spellKind);

	protected void ResetScoreMult()
	{
		throw new NotImplementedException();
	}
}
