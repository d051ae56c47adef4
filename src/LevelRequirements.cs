using System;

public abstract class LevelRequirements
{
	public virtual bool IsRuby() { return false; }
	public virtual int GetRuby() { throw new NotImplementedException(); }
	public virtual bool IsFriends() { return false; }
	public virtual int GetFriends() { throw new NotImplementedException(); }
	public virtual bool IsStars() { return false; }
	public virtual int GetStars() { throw new NotImplementedException(); }
	public virtual bool IsArtifact() { return false; }
	public virtual ArtifactKind GetArtifact() { throw new NotImplementedException(); }
	public abstract bool Fits(Campaign campaign);
}
