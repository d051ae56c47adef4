/// <summary>
/// Two payment system choices; the first member is the zero default.
/// </summary>
public enum DaldeRioPaymentSystem
{
	Paypal,
	
	Xsolla,
}
