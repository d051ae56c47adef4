/*
 * Static score table: GetScore maps a burned item kind to points and GetContentScores maps a
 * cleared cell kind to points, and both log an error and return zero for any kind their switch
 * does not name. Public static fields hold settable numbers and a spell kind.
 */
using UnityEngine;

public static class ScoresSetup
{
    /// <summary>
    /// Not initialised, so both stay zero until assigned.
    /// </summary>
    public static int NormalCandy;
    public static int jellyKill;

    public static int SplashBurn = 10;

    public static int StarsToRefillBooster = 60;

    public static SpellKind RefillSpell = SpellKind.AirBalloon;

    public static int SugarChashMove = 1000;

    /// <summary>
    /// Returns points for one burned item. Fixed-value kinds ignore the other arguments; PetBox,
    /// Balloon, Diamond and Harvest give multiplier times 1000, and Normal gives multiplier times
    /// GetNormalScore.
    /// </summary>
    public static int GetScore(ItemKind type, BurnKind burnKind, int totalBurned, int index, int x2count)
    {
        // The multiplier is at least 1: x2count 0 gives 1 and x2count 3 gives 6, so a Harvest item
        // then scores 6000.
        int score = Mathf.Max(1, x2count*2);
        switch (type)
        {
            case ItemKind.Toy:
                return 0; //toys aren't counted
            case ItemKind.Quad:
                return 2000;
            case ItemKind.Creme:
                return 10;
            case ItemKind.CremeDouble:
                return 10;
            case ItemKind.Gold1Creme:
                return 100;
            case ItemKind.Gold2Creme:
                return 500;
            case ItemKind.Gold3Creme:
                return 2000;
            case ItemKind.Gold1CremeDouble:
                return 0;
            case ItemKind.Gold2CremeDouble:
                return 0;
            case ItemKind.Gold3CremeDouble:
                return 0;
            case ItemKind.Bomb:
                return 300;
            case ItemKind.PetBox:
            case ItemKind.Balloon:
            case ItemKind.Diamond:
            case ItemKind.Harvest:
                return score*1000;
            case ItemKind.Normal:
                // As shown, GetNormalScore yields 0, so Normal items score 0 whatever the
                // multiplier.
                return score*GetNormalScore(burnKind, totalBurned, index);
        }
        // Any other kind, for example Key or Lock, logs an error and scores 0.
        Debug.LogError("Unknown candy type: " + type);
        return 0;
    }

    private static int GetNormalScore(BurnKind burnKind, int totalBurned, int index)
    {
        return 0;
    }

    /// <summary>
    /// Points for clearing a cell's content; Normal, Jelly3, Jelly4, Chocolate and MovingJelly fall
    /// to the default branch, which logs an error and returns 0.
    /// </summary>
    public static int GetContentScores(CellKind kind)
    {
        switch (kind)
        {
            case CellKind.Jelly:
                return 20;
            // Double jelly and the doubled gold kinds score 0 here, unlike their single forms.
            case CellKind.JellyDouble:
                return 0;
            case CellKind.JellyToy:
                return 20;
            case CellKind.JellyToy2:
                return 0;
            case CellKind.Gold1Jelly:
                return 100;
            case CellKind.Gold2Jelly:
                return 500;
            case CellKind.Gold3Jelly:
                return 2000;
            case CellKind.Gold1JellyDouble:
            case CellKind.Gold2JellyDouble:
            case CellKind.Gold3JellyDouble:
                return 0;
            default:
                Debug.LogError("Unknown " + kind);
                return 0;
        }
    }
}
