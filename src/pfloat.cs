using System;
using System.Threading;

/// <summary>
/// A float kept as XOR-masked bits, as pint keeps an int.
/// </summary>
[Serializable]
public struct pfloat {
    private static int lastKey;

    private int key;
    private int masked;
    private int check;

    public pfloat(float value) {
        int bits = BitConverter.SingleToInt32Bits(value);
        key = Interlocked.Add(ref lastKey, unchecked((int)0x9E3779B9));
        masked = bits ^ key;
        check = unchecked(bits + key);
    }

    public float GetValue() {
        return BitConverter.Int32BitsToSingle(masked ^ key);
    }

    public bool IsValid() {
        return unchecked((masked ^ key) + key) == check;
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
