/// <summary>
/// Base for setups; each subclass reports whether level updates are enabled.
/// </summary>
public abstract class Setup {
    public abstract bool levelUpdatesEnabled { get; }
}
