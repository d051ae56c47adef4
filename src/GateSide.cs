/// <summary>
/// Board gate sides clockwise from Up; WaterFlow.Add uses them to pick entry sub-cells.
/// </summary>
public enum GateSide
{
	Up,
	Right,
	Down,
	Left,
}
