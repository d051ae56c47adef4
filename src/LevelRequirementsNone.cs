/// <summary>
/// Requirements that fit every campaign, so only the earlier campaigns have to be finished.
/// </summary>
public class LevelRequirementsNone : LevelRequirements
{
	public override bool Fits(Campaign campaign) { return true; }
}
