/*
 * Grants three fixed bonuses against a stored history of past use, and saves that history after
 * each change. The daily chained bonus is checked by IsBonusAvailable, then processed, then
 * advanced by UpdateBonusData. IsBonusAvailable can itself rewrite the history, so granting
 * depends on calling it first. Days are compared as whole days counted from Utils.UnixStartTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class BonusSetup : BonusSetupAbstract {
	private static Dictionary<BonusKind, Bonus> bonuses = new Dictionary<BonusKind, Bonus> {
		{ BonusKind.VipBonusRubies, new VipBonus("vipBonusRubies", new Reward(RewardType.RUBIES, 100)) },
		{
			BonusKind.ChainedBonus,
			new ChainedBonus("chainedBonus", new List<Reward> {
				new Reward(RewardType.RUBIES, 5),
				new Reward(RewardType.RUBIES, 10),
				new Reward(RewardType.RUBIES, 15),
				new Reward(RewardType.RUBIES, 20),
				new Reward(RewardType.RUBIES, 25),
				new Reward(RewardType.RUBIES, 30),
				new Reward(RewardType.RUBIES, 50)
			}, 7)
		},
		{ BonusKind.RegistrationBonus, new OneTimeBonus("registrationBonus", new Reward(RewardType.RUBIES, 10)) }
	};

    
	public static List<BonusResponse> ProcessAndGetPremiumBonuses() {
		List<BonusResponse> result = new List<BonusResponse> { BonusResponse.GetAsBonusResponse(bonuses[BonusKind.VipBonusRubies]) };

		// Processing runs only after the response list has been built from the same bonus.
		bonuses[BonusKind.VipBonusRubies].Process(GetBonusHistory());

		return result;
	}
	public static Bonus GetBonus(BonusKind bonusKind) {
		return bonuses[bonusKind];
	}

	public static void GrantChainedBonusIfAvailable() {
		var history = GetBonusHistory();

		if (!IsBonusAvailable(BonusKind.ChainedBonus, history))
			return;

		var bonus = GetBonus(BonusKind.ChainedBonus);

		bonus.Process(history);
		UpdateBonusData(bonus, history);

		//schedule a new notification in case user doesn't log in for a day
		Notifications.RemoveAllLocalNotifications();
		Notifications.ScheduleLocalNotification(DateTime.UtcNow.AddDays(1), Localization.Get("DailyBonusBody"), Localization.Get("DailyBonusTitle"));
	}

	public static void GrantRegistrationBonusIfAvailable() {
		var history = GetBonusHistory();
		var myHistory = history.GetHistory("registrationBonus");
		// The literal key must match the registration bonus's id in the table. A missing record,
		// or one never used, counts as available whatever its oneTimeAllowed says.
		if (myHistory == null || myHistory.lastUsed == DateTime.MinValue) {
			Debug.Log("Granting registration bonus");
			var bonus = GetBonus(BonusKind.RegistrationBonus);
			bonus.Process(history);
			UpdateBonusData(bonus, history);
		}
	}

	public static bool IsBonusAvailable(BonusKind bonusKind, BonusHistoryHolder historyHolder) {
		var bonus = GetBonus(bonusKind);

		// The dictionary indexer throws for an unknown kind, so this check only covers a null
		// value stored in the table.
		if (bonus == null)
			return false;

		var history = historyHolder.GetHistory(bonus.bonusId);

		switch (bonus.bonusType) {
			case BonusType.PER_DAY_CHAINED:
				// First check ever: a history with chain count 0 is saved before returning true.
				// The caller's UpdateBonusData then sees the same day and raises the count to 1.
				if (history == null) {
					UpdateBonusData(bonus, historyHolder);
					return true;
				}

				// 8.64e7 is the number of milliseconds in a day. Example: lastUsed at 23:00 and
				// now at 01:00 the next day give day numbers that differ by 1, so the bonus is
				// available after only two hours.
				var usedDay = (int)((history.lastUsed - Utils.UnixStartTime).TotalMilliseconds/8.64e7);
				var nowDay = (int)((DateTime.UtcNow - Utils.UnixStartTime).TotalMilliseconds/8.64e+07);

				if (usedDay == nowDay) {
					return false;
				}
				
				Debug.Log("used:" + usedDay + " now:" + nowDay);
				
				if(nowDay - usedDay > 1) {
					// missed
					UpdateBonusData(bonus, historyHolder);
					return true;
				}
				// Next-day case: the history is left as it is here. The caller's UpdateBonusData
				// moves lastUsed to today and advances or wraps the chain.
				if (history.chainedUse <= ((ChainedBonus)bonus).days) {
					// should update data separately
					return true;
				}

				// new chain for new week
				UpdateBonusData(bonus, historyHolder);
				return true;
			case BonusType.ONE_TIME:
				if (history == null) {
					history = new BonusHistory();

					// A missing one-time record is created and saved, and availability then comes
					// from the new record's oneTimeAllowed.
					historyHolder.AddHistory(bonus.bonusId, history);
					SetHistoryInPrefs(historyHolder);
				}

				return history.oneTimeAllowed;
		}

		return false;
	}

	private static void UpdateBonusData(Bonus bonus, BonusHistoryHolder historyHolder) {
		var history = historyHolder.GetHistory(bonus.bonusId);

		switch (bonus.bonusType) {
			case BonusType.PER_DAY_CHAINED:
				if (history == null) {
					history = new BonusHistory(DateTime.UtcNow, 0);
				} else {
					var usedDay = (int)((history.lastUsed - Utils.UnixStartTime).TotalMilliseconds / 8.64e7);
					var nowDay = (int)((DateTime.UtcNow - Utils.UnixStartTime).TotalMilliseconds / 8.64e+07);

					Debug.Log("Days:" + (nowDay - usedDay));
		            
					// Example with days set to 7: chainedUse 3 claimed the next day becomes 4, and
					// chainedUse 7 wraps to 1 to start a new chain.
					if (nowDay - usedDay == 1) { // get bonus next day
						history.lastUsed = DateTime.UtcNow;

						if (history.chainedUse == ((ChainedBonus)bonus).days) {
							history.chainedUse = 1;
						} else {
							history.chainedUse++;
						}
					} else if (nowDay - usedDay > 1) { // missed for some time
						history.lastUsed = DateTime.UtcNow;
						history.chainedUse = 0;
					} else if (nowDay == usedDay) {
						history.chainedUse++;
					} else if (history.chainedUse == ((ChainedBonus)bonus).days) {
						history.chainedUse = -1;
					} else {
						if (history.chainedUse == -1) {
							history = new BonusHistory(DateTime.UtcNow, 1);
						}
						break;
					}
				}
				break;
			case BonusType.ONE_TIME:
				// Replaces any one-time record with one marked as used, so later IsBonusAvailable
				// calls return false.
				history = new BonusHistory(DateTime.UtcNow, 1);
				history.oneTimeAllowed = false;
                history.lastUsed = DateTime.UtcNow;
				break;
		}

		historyHolder.AddHistory(bonus.bonusId, history);
		SetHistoryInPrefs(historyHolder);
	}
}
