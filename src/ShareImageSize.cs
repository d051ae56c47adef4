/// <summary>
/// Share image sizes; Standart is zero and the default value.
/// </summary>
public enum ShareImageSize
{
	Standart,
	Small,
}
