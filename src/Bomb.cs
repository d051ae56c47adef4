/// <summary>
/// A bomb: an explosive (see Explosive) with a colour.
/// </summary>
public class Bomb : BaseColorCandy
{
}
