/// <summary>
/// Color kinds with Random first, so Random is the zero default.
/// </summary>
public enum ColorKind
{
    Random,
    Green0,
    Red1,
    Yellow2,
    Violet3,
    Blue5,
}
