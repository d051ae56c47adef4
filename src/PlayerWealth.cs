/*
 * Contract for reading, setting and spending player resources keyed by WealthType, with enchant
 * flags, a heart timestamp and local additions tagged by transaction type.
 */
using System;

public interface PlayerWealth
{
	int Get(WealthType resourceType);
	void Set(WealthType resourceType, int amount);

	bool HasEnchant(WealthType itemType);
	void GiveEnchant(WealthType itemType);

	bool Consume(WealthType resourceType, int value, TransactionType type);

	DateTime LastHeartIncrease { get; set; }

    void AddLocally(WealthType key, int amount, TransactionType txType, DateTime when);
}
