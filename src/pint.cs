using System;
using System.Threading;

/// <summary>
/// An int kept XOR-masked in memory so scanners miss it. The key is per instance and the check copy
/// is value + key; a zeroed struct holds 0 and is valid.
/// </summary>
[Serializable]
public struct pint {
    private static int lastKey;

    private int key;
    private int masked;
    private int check;

    public pint(int value) {
        key = Interlocked.Add(ref lastKey, unchecked((int)0x9E3779B9));
        masked = value ^ key;
        check = unchecked(value + key);
    }

    public int GetValue() {
        return masked ^ key;
    }

    /// <summary>
    /// False once the masked value and its check copy disagree, e.g. after a memory edit.
    /// </summary>
    public bool IsValid() {
        return unchecked(GetValue() + key) == check;
    }

    public static implicit operator pint(int value) {
        return new pint(value);
    }

    public static implicit operator int(pint value) {
        return value.GetValue();
    }

    public override string ToString() {
        return GetValue().ToString();
    }
}
