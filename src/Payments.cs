using System;

/// <summary>
/// Purchases through The.paymentService. A product id is a PurchaseKind name; a ruby pack's holds its rubies, e.g. purchase_100_rubies.
/// </summary>
public static class Payments
{
	public static bool PaymentServiceExists()
	{
		return The.paymentService != null;
	}

	/// <summary>
	/// Starts the purchase; what it buys is given only once the store reports it paid.
	/// </summary>
	public static void Purchase(PurchaseKind kind)
	{
		string id = kind.ToString();
		The.paymentService.Purchase(id);
		if (!The.paymentService.IsPaid(id))
		{
			return;
		}
		if (kind == PurchaseKind.premium_account)
		{
			Wealth.Add(WealthType.PREMIUM_ACCOUNT, 1, TransactionType.PurchasePremium);
		}
		else if (kind == PurchaseKind.no_ads)
		{
			Wealth.Add(WealthType.NO_ADS, 1, TransactionType.PurchasePremium);
		}
		else
		{
			Wealth.Add(WealthType.RUBIES, GetItemValue(Array.Find(The.paymentService.ListAvailableForSellRubiesPacks(), p => p.id == id)), TransactionType.PurchaseRubies);
		}
	}

	/// <summary>
	/// The rubies a pack gives: its base value, as no pack adds a bonus.
	/// </summary>
	public static int GetItemValue(BillingProduct product)
	{
		return GetItemBaseValue(product);
	}

	public static float GetItemPriceFloat(BillingProduct product)
	{
		return product.price;
	}

	public static int GetItemBaseValue(BillingProduct product)
	{
		return int.Parse(product.id.Split('_')[1]);
	}
}
