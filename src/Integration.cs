using System;

public static class Integration
{
	/// <summary>
	/// The platform layer reports itself ready: payments (the store's billing service) first, then the player's progress.
	/// </summary>
	public static void Init()
	{
		if (The.paymentService == null)
		{
			The.paymentService = new BillingService();
		}
		foreach (Action ready in new[] { IntegrationCallbacks.OnPaymentSystemInit, IntegrationCallbacks.OnProgressReady })
		{
			if (ready != null)
			{
				ready();
			}
		}
	}
}
