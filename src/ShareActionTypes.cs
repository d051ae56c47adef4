/*
 * Share action kinds: bonuses, unlocks, upgrades, purchases, level up and win.
 */
using UnityEngine;

public enum ShareActionTypes
{
	BonusDaily,
	BonusReferral,
	BonusPerDay,
	BonusOneTime,
	BonusVip,
	CollectArtifact, 
	UnlockMonster,
	UnlockSpell,
	UnlockBuilding, 
	UpgradeMonster, 
	UpgradeSpell,
	UpgradeBuilding,
	BuyItem,
	BuyVip,
	LevelUp, 
	Win,
	BuyNoAds,
}
