/// <summary>
/// Fall direction, None by default, otherwise either Left or Right.
/// </summary>
enum FallDirection
{
    None,
    Left,
    Right,
}
