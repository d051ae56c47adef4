using System;

public static class Wealth
{
	public static bool IsPremiumAccount() { throw new NotImplementedException(); }
	public static int Get(WealthType type) { throw new NotImplementedException(); }
	public static bool IsLivesOk() { throw new NotImplementedException(); }
	public static bool Consume(WealthType type, int value, TransactionType transaction) { throw new NotImplementedException(); }
	public static void Add(WealthType type, int value, TransactionType transaction) { throw new NotImplementedException(); }
	public static bool BuyArtifactForRubies(int price, ArtifactKind artifact) { throw new NotImplementedException(); }
}
