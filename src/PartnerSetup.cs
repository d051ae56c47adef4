/// <summary>
/// Holds the current partner settings, which start as a default PartnerConfig.
/// </summary>
public static class PartnerSetup
{
	public static PartnerConfig currentPartnerConfig = new PartnerConfig();
}
