/// <summary>
/// A value that depends on the level index.
/// </summary>
public abstract class lfloat {
    public abstract float Get(int levelIndex);
}
