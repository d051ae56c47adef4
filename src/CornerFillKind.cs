/// <summary>
/// Ways to pick colors for corner pieces.
/// </summary>
public enum CornerFillKind
{
    /// <summary>
    /// If 1/3+ (>=3) candies of one color placed by default disregarding original single color,
    /// it will be forbidden to make a combination in a corner
    /// </summary>
    Default,

    /// <summary>
    /// Fallback to the default algorithm in no way, random color
    /// </summary>
    Random,

    /// <summary>
    /// Next color in corner is picked one by one counting from top left, from left to right, from top to down
    /// </summary>
    Anternation,
}
