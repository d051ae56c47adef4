/// <summary>
/// Adds value to a qfloat for every level index from fromLevel to toLevel, both included.
/// </summary>
public class Curve {
    public float fromLevel;
    public float toLevel;
    public float value;

    public Curve(float fromLevel, float toLevel, float value) {
        this.fromLevel = fromLevel;
        this.toLevel = toLevel;
        this.value = value;
    }
}
