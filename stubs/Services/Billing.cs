// Stand-in for the store's billing service (not rebuilt): it lists the ruby packs for sale and every purchase stays unpaid; only a test's own call to MarkPaid changes that.
using System.Collections.Generic;
using UnityEngine;

public class BillingProduct
{
	public string id;
	public float price;

	public BillingProduct(string id, float price)
	{
		this.id = id;
		this.price = price;
	}
}

public class BillingService
{
	readonly BillingProduct[] packs =
	{
		new BillingProduct("purchase_25_rubies", 0.99f),
		new BillingProduct("purchase_100_rubies", 3.99f),
		new BillingProduct("purchase_250_rubies", 8.99f),
		new BillingProduct("purchase_750_rubies", 24.99f),
		new BillingProduct("purchase_2000_rubies", 59.99f),
	};
	readonly HashSet<string> paid = new HashSet<string>();

	public BillingProduct[] ListAvailableForSellRubiesPacks()
	{
		return packs;
	}

	/// <summary>Starts a purchase; no payment ever completes here.</summary>
	public void Purchase(string productId)
	{
		Debug.Log("Billing: purchase of " + productId + " started, not paid");
	}

	public bool IsPaid(string productId)
	{
		return paid.Contains(productId);
	}

	public void MarkPaid(string productId)
	{
		paid.Add(productId);
	}
}
