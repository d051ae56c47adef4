using System.Collections.Generic;

/// <summary>
/// a + b*i + c*i*i for level index i, plus the value of each curve whose range holds i.
/// </summary>
public class qfloat : lfloat {
    public float a;
    public float b;
    public float c;
    public List<Curve> curves;

    public qfloat(float a, float b, float c) {
        this.a = a;
        this.b = b;
        this.c = c;
    }

    public qfloat(float a, float b, List<Curve> curves) {
        this.a = a;
        this.b = b;
        this.curves = curves;
    }

    public override float Get(int levelIndex) {
        float result = a + b * levelIndex + c * levelIndex * levelIndex;

        if (curves != null) {
            foreach (Curve curve in curves) {
                if (levelIndex >= curve.fromLevel && levelIndex <= curve.toLevel)
                    result += curve.value;
            }
        }
        return result;
    }
}
