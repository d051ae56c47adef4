/// <summary>
/// Map dimensionality, 2D or 3D; the leading underscores make the names legal identifiers.
/// </summary>
public enum MapVolume
{
	_2D,
	_3D,
}
