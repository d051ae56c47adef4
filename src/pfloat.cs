using System;

/// <summary>
/// A float kept as the bits of a pint, so masked as pint keeps an int.
/// </summary>
[Serializable]
public struct pfloat {
    private pint bits;

    public pfloat(float value) {
        bits = BitConverter.SingleToInt32Bits(value);
    }

    public float GetValue() {
        return BitConverter.Int32BitsToSingle(bits);
    }

    public bool IsValid() {
        return bits.IsValid();
    }

    public static implicit operator pfloat(float value) {
        return new pfloat(value);
    }

    public static implicit operator float(pfloat value) {
        return value.GetValue();
    }

    public override string ToString() {
        return GetValue().ToString();
    }
}
