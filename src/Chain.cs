using System;
using System.Collections.Generic;

public static class Chain
{
	internal static List<CandyObject> chain = new List<CandyObject>();

	public static List<CandyObject> CalculateComponent(CandyObject candy) { throw new NotImplementedException(); }
	public static bool CanBurnChain(List<CandyObject> candies, CandyObject start, out int depth) { throw new NotImplementedException(); }
	public static bool IsEmpty() { return chain.Count == 0; }
	public static bool CheckAndBurn(CandyObject candy) { throw new NotImplementedException(); }
}
