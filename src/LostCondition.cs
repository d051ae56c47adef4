/// <summary>
/// Reasons a level is lost.
/// </summary>
public enum LostCondition
{
	/// <summary>
	/// Time is out, user lost
	/// </summary>
	TimeOut,

	/// <summary>
	/// Moves are out, user lost
	/// </summary>
	MovesOut,

	/// <summary>
	/// Game is stoped by hand that means lost of goals
	/// </summary>
	ManualLost,

	/// <summary>
	/// Player lost because he cann't make any turns to proceed the game
	/// </summary>
	NoPossibleMoves,

	/// <summary>
	/// Player fell on the bottom without harvest
	/// </summary>
	NoPossibleHarvest,
}
