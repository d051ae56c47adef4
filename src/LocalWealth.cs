using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The PlayerWealth kept in the save: amounts by kind (an enchant is an amount above 0) and the artifacts bought.
/// </summary>
public class LocalWealth : PlayerWealth
{
	public DictionaryFixed<WealthType, int> amounts = new DictionaryFixed<WealthType, int>();
	public List<ArtifactKind> artifacts = new List<ArtifactKind>();

	public DateTime LastHeartIncrease { get; set; }

	public int Get(WealthType resourceType)
	{
		int amount;
		amounts.TryGetValue(resourceType, out amount);
		return amount;
	}

	public void Set(WealthType resourceType, int amount)
	{
		amounts[resourceType] = amount;
	}

	public bool HasEnchant(WealthType itemType)
	{
		return Get(itemType) > 0;
	}

	public void GiveEnchant(WealthType itemType)
	{
		Set(itemType, 1);
	}

	public bool Consume(WealthType resourceType, int value, TransactionType type)
	{
		if (Get(resourceType) < value)
		{
			return false;
		}
		AddLocally(resourceType, -value, type, DateTime.UtcNow);
		return true;
	}

	/// <summary>
	/// A life given by the timer moves LastHeartIncrease to the time it was due.
	/// </summary>
	public void AddLocally(WealthType key, int amount, TransactionType txType, DateTime when)
	{
		Set(key, Get(key) + amount);
		if (txType == TransactionType.LifeIncomeByTimer)
		{
			LastHeartIncrease = when;
		}
		Debug.Log("Wealth: " + key + " " + amount.ToString("+0;-0") + " (" + txType + ") = " + Get(key));
	}
}
