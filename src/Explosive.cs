/// <summary>
/// A laser: it takes no colour. A hit sets it off (CandyObject.BurnCoroutine); leftover ones go off
/// before a loss is offered.
/// </summary>
public class Explosive : CandyObject
{
}
