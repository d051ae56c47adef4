/// <summary>
/// Resource kinds, with Ruby as the zero and default value.
/// </summary>
public enum ResourceType
{
	Ruby,
	Life,
	PremiumAccount,
	Gift,
	Star,
	Gold,
	Friends,
}
