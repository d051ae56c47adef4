/// <summary>
/// Versus image sizes; Small is zero, then Big, then Max.
/// </summary>
public enum VersusImageKind
{
	Small,

	Big,

	Max,
}
