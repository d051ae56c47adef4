/// <summary>
/// Generic abstract base; each subclass supplies Serialize, which returns its string form.
/// </summary>
public abstract class RequestDecoder<T>
{
	public abstract string Serialize();
}
