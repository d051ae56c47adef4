using System;

public static class Payments
{
	public static bool PaymentServiceExists() { throw new NotImplementedException(); }
	public static void Purchase(PurchaseKind kind) { throw new NotImplementedException(); }
	public static int GetItemValue(BillingProduct product) { throw new NotImplementedException(); }
	public static float GetItemPriceFloat(BillingProduct product) { throw new NotImplementedException(); }
	public static int GetItemBaseValue(BillingProduct product) { throw new NotImplementedException(); }
}
