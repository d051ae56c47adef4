/// <summary>
/// The game's global context: the running level, its logic and the player's save.
/// </summary>
public static class The
{
	public static GameLogic gameLogic;
	public static GameKind gameKind;
	public static LevelConfig nextLevel;
	public static LevelConfig level;
	public static Section section;
	public static Section nextSection;
	public static Progress progress;
	public static BillingService paymentService;
}
