/// <summary>
/// A coloured candy; FitColor needs exact equality, unlike Fit's Random wildcard.
/// </summary>
public abstract class BaseColorCandy : CandyObject
{
	public ColorKind color;

	public override ColorKind GetColor() { return color; }

	public bool FitColor(ColorKind other)
	{
		return color == other;
	}
}
