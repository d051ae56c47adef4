/*
 * Two per-campaign ruby reward tables, each holding only a FirstCampaign entry built from a
 * qfloat.
 */
using System.Collections.Generic;

public static class GoldSetup {
    public static Dictionary<Campaign, lfloat> RubyRewardForMissionOnce = new Dictionary<Campaign, lfloat>() { { Campaign.FirstCampaign, new qfloat(1, 2, 0) } };
    public static Dictionary<Campaign, lfloat> RubyRewardForMissionEveryWin = new Dictionary<Campaign, lfloat>() { { Campaign.FirstCampaign, new qfloat(1, 1, 0) } };
}
