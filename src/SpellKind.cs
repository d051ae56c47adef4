/// <summary>
/// Spell values start at 100; AirBalloon is fixed at 111 and CrossRocket at 113.
/// </summary>
public enum SpellKind
{
    None,

    TimeFreeze = 100,
	/// <summary>
	/// Shuffle all candys just like impossible moves with failed moves animation played
	/// </summary>
    Shuffle,
    Joker,
    Mega,
    Killer,
    AddMoves,
    AddTime,
    StarEffect,
    QuadKiller,
    AirBalloon = 111,

	CrossRocket = 113,
}
