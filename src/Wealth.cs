using System;

/// <summary>
/// The player's wealth in the save. Lives come back one every RubySetup.LifeIncomeDelay seconds up to MaxLives.
/// </summary>
public static class Wealth
{
	static LocalWealth Wallet
	{
		get
		{
			Saves.CheckProgress();
			return The.progress.wealth;
		}
	}

	public static bool IsPremiumAccount()
	{
		return Wallet.HasEnchant(WealthType.PREMIUM_ACCOUNT);
	}

	public static int Get(WealthType type)
	{
		if (type == WealthType.LIVES)
		{
			RestoreLives();
		}
		return Wallet.Get(type);
	}

	/// <summary>
	/// True while the player may start another level.
	/// </summary>
	public static bool IsLivesOk()
	{
		return IsPremiumAccount() || Get(WealthType.LIVES) > 0;
	}

	/// <summary>
	/// Spending a life from full lives starts the timer of the next one.
	/// </summary>
	public static bool Consume(WealthType type, int value, TransactionType transaction)
	{
		if (type == WealthType.LIVES && Get(WealthType.LIVES) >= RubySetup.MaxLives)
		{
			Wallet.LastHeartIncrease = DateTime.UtcNow;
		}
		if (!Wallet.Consume(type, value, transaction))
		{
			return false;
		}
		Changed();
		return true;
	}

	public static void Add(WealthType type, int value, TransactionType transaction)
	{
		Wallet.AddLocally(type, value, transaction, DateTime.UtcNow);
		Changed();
	}

	/// <summary>
	/// Refuses, charging nothing, when the rubies are short.
	/// </summary>
	public static bool BuyArtifactForRubies(int price, ArtifactKind artifact)
	{
		if (!Consume(WealthType.RUBIES, price, TransactionType.ConvertRubies))
		{
			return false;
		}
		Wallet.artifacts.Add(artifact);
		Saves.Save();
		return true;
	}

	public static bool HasArtifact(ArtifactKind artifact)
	{
		return Wallet.artifacts.Contains(artifact);
	}

	static void RestoreLives()
	{
		LocalWealth wallet = Wallet;
		int missing = RubySetup.MaxLives - wallet.Get(WealthType.LIVES);
		int due = (int)((DateTime.UtcNow - wallet.LastHeartIncrease).TotalSeconds / RubySetup.LifeIncomeDelay);
		if (missing > 0 && due > 0)
		{
			wallet.AddLocally(WealthType.LIVES, Math.Min(due, missing), TransactionType.LifeIncomeByTimer, wallet.LastHeartIncrease.AddSeconds(due * RubySetup.LifeIncomeDelay));
			Changed();
		}
	}

	static void Changed()
	{
		Saves.Save();
		GuiBase.UpdateAllResourceListeners();
	}
}
