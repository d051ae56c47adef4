/// <summary>
/// Partner settings; realMoneyPurchaseDisabled is false in a new instance.
/// </summary>
public class PartnerConfig
{
	public bool realMoneyPurchaseDisabled;
}
