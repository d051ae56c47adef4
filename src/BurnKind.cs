/// <summary>
/// Two ways an item can burn; ScoresSetup.GetScore takes it as a parameter.
/// </summary>
public enum BurnKind
{
    Direct,
    Splash
}
