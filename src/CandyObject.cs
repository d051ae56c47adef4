using System;
using UnityEngine;

public abstract class CandyObject : MonoBehaviour
{
	internal bool Ready = true;

	public Cell Cell { get; protected set; }

	public abstract ItemKind GetKind();
	public virtual ColorKind GetColor() { return ColorKind.Random; }
	public virtual bool Fit(ItemCount target) { throw new NotImplementedException(); }
	public virtual bool IsLocked() { throw new NotImplementedException(); }
	public virtual bool IsLockedSoft() { throw new NotImplementedException(); }
	public virtual bool CanFallDown() { throw new NotImplementedException(); }
	public virtual bool CanFallDiagonal() { throw new NotImplementedException(); }
	public virtual bool CanPossiblyFallDown() { throw new NotImplementedException(); }
	public virtual bool IsUnlockedAndReadyOnProgress() { throw new NotImplementedException(); }
	public virtual bool CheckAndFallDown() { throw new NotImplementedException(); }
	public virtual bool CheckFallDiagonal() { throw new NotImplementedException(); }
	public virtual void CheckBurn() { throw new NotImplementedException(); }
	public virtual void AfterMove() { throw new NotImplementedException(); }
	public virtual void StopAnimating() { throw new NotImplementedException(); }
	public virtual void AnimateIn(int times) { throw new NotImplementedException(); }
	public virtual void ClearCell() { throw new NotImplementedException(); }
	public virtual bool ReplaceOnShuffle() { throw new NotImplementedException(); }
	public virtual void KillSilent(bool destroy) { throw new NotImplementedException(); }
	public virtual void SetCellRaw(Cell cell) { throw new NotImplementedException(); }
	public virtual void SetCell(Cell cell, Action onArrived, bool diagonal, bool animate) { throw new NotImplementedException(); }
	public virtual int GetObjectEstimatedScore() { throw new NotImplementedException(); }
	public virtual bool CanExplode() { throw new NotImplementedException(); }
	public virtual void BurnCoroutine(bool silent) { throw new NotImplementedException(); }
	public virtual bool Activate(int power, BurnKind burnKind) { throw new NotImplementedException(); }
	public virtual void RemoveCage() { throw new NotImplementedException(); }
	public virtual void OnWaterFlood() { throw new NotImplementedException(); }
	public virtual void OnSomeCandyKilled() { throw new NotImplementedException(); }
}
