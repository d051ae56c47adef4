/*
 * Gold pack data; bonus gold is Gold minus Ruby times RubySetup's ratio.
 */
using UnityEngine;

public class GoldPackConfig {
    public GoldPack Pack;
    public int Gold;
    public int Ruby;
    
    public int GetBonusGold() {
        return Gold - RubySetup.RubiesToGoldRatio * Ruby;
    }
}
