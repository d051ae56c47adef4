/// <summary>
/// Item kinds with explicit, non-contiguous codes, so the values matter rather than the declaration
/// order; ScoresSetup.GetScore gives a fixed score or zero to most of them.
/// </summary>
public enum ItemKind
{
    None = 0,
    Normal = 1,

    Harvest = 7,
    BonusTime = 10,
    BonusTurn = 11,
    BonusBooster = 12,

    NonEmpty = 21,
    Bomb = 23,
    EmptyCage = 24,
    PetBox = 25,
    Balloon = 26,
    Diamond = 27,

    Obstacle = 28,
    Lock = 29,
    Key = 30,
	StaticObstacle = 31,

    NormalX2 = 32,
    Spring = 33,

    Toy = 34,
    Creme = 35,
    CremeDouble = 36,
    Gold1Creme = 37,
    Animal = 38,
    LaserLeft = 39,
    LaserUp = 40,
    LaserRight = 41,
    LaserDown = 42,
    Quad = 43,
    Gold1CremeDouble = 44,

    Gold2Creme = 45,
    Gold2CremeDouble = 46,
    Gold3Creme = 47,
    Gold3CremeDouble = 48,

	/// <summary>
	/// Declared last, yet valued 14 to 17, below NonEmpty.
	/// </summary>
	Score = 14,
	Jelly = 15,
	Chocolate = 16,
	MovingJelly = 17,
}
