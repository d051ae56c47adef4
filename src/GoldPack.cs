/// <summary>
/// Gold pack sizes in ascending order; Pack25 is zero, the default.
/// </summary>
public enum GoldPack
{
	Pack25,
	Pack50,
	Pack100,
	Pack200,
	Pack500,
	Pack1000,
}
