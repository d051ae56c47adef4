/// <summary>
/// None is 0 even though it is listed last.
/// </summary>
public enum StatisticsKind
{
    /// <summary>
    /// Splunk is used
    /// </summary>
    Splunk = 1,

    /// <summary>
    /// Umeng statistics
    /// </summary>
    Umeng = 2,

    /// <summary>
    /// Direct PHP requests
    /// </summary>
    PHP = 3,

    None = 0,
}
