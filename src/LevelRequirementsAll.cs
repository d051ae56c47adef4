/// <summary>
/// Fits when the player has every amount asked (rubies, friends, total stars) and owns the artifact asked.
/// </summary>
public class LevelRequirementsAll : LevelRequirements
{
	public override bool Fits(Campaign campaign)
	{
		return Wealth.Get(WealthType.RUBIES) >= ruby && Friends.GetFriendsCount() >= friends && ProgressLogic.GetTotalStars() >= stars
			&& (!IsArtifact() || Wealth.HasArtifact(artifact));
	}
}
