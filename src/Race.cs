/// <summary>
/// Holds only None, so every Race value defaults to it.
/// </summary>
public enum Race
{
	None,
}
