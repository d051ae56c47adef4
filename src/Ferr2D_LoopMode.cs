/// <summary>
/// Loop modes valued 0 to 2; Stop is the default zero value.
/// </summary>
public enum Ferr2D_LoopMode
{
	Stop = 0,
	Loop = 1,
	Next = 2
}
