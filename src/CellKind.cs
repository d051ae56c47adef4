public enum CellKind
{
    /// <summary>
    /// Default cell, must be zero, as empty array contains zeros
    /// </summary>
    Normal = 0,
    /// <summary>
    /// Must follow Normal; value 6 is unused because MovingJelly is fixed at 7.
    /// </summary>
    Jelly,
    JellyDouble,
    Jelly3,
    Jelly4,

    Chocolate,
    MovingJelly = 7,

    JellyToy,

    JellyToy2,

    Gold1Jelly,

    Gold2Jelly,

    Gold3Jelly,
	
    Gold1JellyDouble,

    Gold2JellyDouble,

    Gold3JellyDouble,
}
