public class NormalCandy : BaseColorCandy
{
	public override ItemKind GetKind() { return ItemKind.Normal; }
}
