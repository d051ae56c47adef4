/*
 * Holds the game's economy settings as static fields: booster prices and counts, exchange tables,
 * and life and gift timings. The static constructor copies the gold and star exchange lists into
 * dictionaries for lookup, and the booster getters fall back to 0 for kinds missing from their
 * tables.
 */
using System.Collections.Generic;

public static class RubySetup
{
    public const int LifeIncomeDelay = 1800;
    public static int MaxLives = 5;
    /// <summary>
    /// 24*3600 gives 86400.
    /// </summary>
    public static float GiftsInterval = 24*3600;
    public static DictionaryFixed<SpellKind, int> BoosterPrice = new DictionaryFixed<SpellKind, int>()
    {
		{SpellKind.AddMoves, 15},
        {SpellKind.AddTime, 15},
		{SpellKind.QuadKiller,50},
		{SpellKind.AirBalloon,50},
        {SpellKind.CrossRocket, 50},
        {SpellKind.Shuffle, 50},
    };
    public static DictionaryFixed<SpellKind, int> BoosterCount = new DictionaryFixed<SpellKind, int>()
    {
        {SpellKind.AddMoves, 1},
        {SpellKind.AddTime, 1},
        {SpellKind.QuadKiller, 1},
        {SpellKind.AirBalloon, 1},
        {SpellKind.CrossRocket, 1},
        {SpellKind.Shuffle, 1},
    };
    public static int ResurrectPriceRuby = 5;
    public static int StarToRubyRatio = 5;
    public static int LifeToRubyRatio = 5;
    public static int RubiesToGoldRatio = 1000;
    public static int WealthUpdateTimeout = 5;
    /// <summary>
    /// The first entry sets no Pack, so it is keyed under GoldPack's default value. Larger packs
    /// give more gold per ruby, from 1000 at 25 rubies to 1250 at 1000.
    /// </summary>
    public static List<GoldPackConfig> GoldExchangeRates = new List<GoldPackConfig>()
    {
        new GoldPackConfig{Gold = 25000, Ruby = 25},
        new GoldPackConfig{Pack = GoldPack.Pack50, Gold = 52500, Ruby = 50},
        new GoldPackConfig{Pack = GoldPack.Pack100, Gold = 110000, Ruby = 100},
        new GoldPackConfig{Pack = GoldPack.Pack200, Gold = 230000, Ruby = 200},
        new GoldPackConfig{Pack = GoldPack.Pack500, Gold = 600000, Ruby = 500},
        new GoldPackConfig{Pack = GoldPack.Pack1000, Gold = 1250000, Ruby = 1000},
    };
    /// <summary>
    /// Each pair's value is five times its key, except 100, which maps to 400.
    /// </summary>
    public static List<KeyValuePair<int,int>> StarsExchangeRates = new List<KeyValuePair<int, int>>()
    {
        new KeyValuePair<int, int>(2,10),
        new KeyValuePair<int, int>(5,25),
        new KeyValuePair<int, int>(10,50),
        new KeyValuePair<int, int>(20,100),
        new KeyValuePair<int, int>(30,150),
        new KeyValuePair<int, int>(100,400),
    };
    public static DictionaryFixed<int, int> StarsExchangeRatesDict = new DictionaryFixed<int, int>();

    public static int CampaignUnlockerPrice = 0;

    public static DictionaryFixed<GoldPack, GoldPackConfig> GoldExchangeRatesDict = 
        new DictionaryFixed<GoldPack, GoldPackConfig>();

    /// <summary>
    /// Static field initializers run before this body, so both lists are already filled when they
    /// are copied here.
    /// </summary>
    static RubySetup()
    {
        foreach (var item in GoldExchangeRates)
        {
            GoldExchangeRatesDict.Add(item.Pack, item);
        }
        foreach (var item in StarsExchangeRates)
        {
            StarsExchangeRatesDict.Add(item.Key, item.Value); ;
        }
    }

    public static int GetBoosterCount(SpellKind spellKind)
    {
        // Kinds absent from BoosterCount yield 0 rather than throwing.
        if (!BoosterCount.ContainsKey(spellKind))
        {
            return 0;
        }
        return BoosterCount[spellKind];
    }

    public static int GetBoosterPrice(SpellKind spellKind)
    {
        if (!BoosterPrice.ContainsKey(spellKind))
        {
            return 0;
        }
        return BoosterPrice[spellKind];
    }

    /// <summary>
    /// Reports no fast purchase for every kind, and still sets type because out parameters must be
    /// assigned.
    /// </summary>
    public static bool UseFastPurchase(SpellKind spellKind, out PurchaseKind type)
    {
        type = PurchaseKind.premium_account;
        return false;
    }
}
