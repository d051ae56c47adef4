/*
 * Campaign helpers: CampaignToInt casts the enum, both neighbour lookups return Campaign.None for
 * any input, and RaceMonsterKinds starts empty.
 */
using UnityEngine;


public static class EnumHelper {
    public static DictionaryFixed<Race, MonsterKind> RaceMonsterKinds = new DictionaryFixed<Race, MonsterKind>();

    public static int CampaignToInt(Campaign c) {
        return (int) c;
    }

    public static Campaign GetPrevCampaign(Campaign campaign1) {
        return Campaign.None;
    }

    public static Campaign GetNextCampaign(Campaign campaign1) {
        return Campaign.None;
    }
}
