/// <summary>
/// Base for requests: each supplies its url and serializes itself to a string.
/// </summary>
public abstract class AbstractRequest
{
	public abstract string Serialize();
	public abstract string url { get; }
}
