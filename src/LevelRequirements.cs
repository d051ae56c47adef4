/// <summary>
/// What a campaign asks besides finishing the campaigns before it; a zero amount or ArtifactKind.None asks nothing.
/// </summary>
public abstract class LevelRequirements
{
	public int ruby;
	public int friends;
	public int stars;
	public ArtifactKind artifact;

	public bool IsRuby() { return ruby > 0; }
	public int GetRuby() { return ruby; }
	public bool IsFriends() { return friends > 0; }
	public int GetFriends() { return friends; }
	public bool IsStars() { return stars > 0; }
	public int GetStars() { return stars; }
	public bool IsArtifact() { return artifact != ArtifactKind.None; }
	public ArtifactKind GetArtifact() { return artifact; }
	public abstract bool Fits(Campaign campaign);
}
