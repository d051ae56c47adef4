/// <summary>
/// Lists artifact kinds, with None as the zero default value.
/// </summary>
public enum ArtifactKind
{
	None,

	Crown,
	DeadlyRuby,
	Ring,
	Ruby,
	RubyRing,
	UltimateRuby,
	UnlockerRuby,
}
