/*
 * Static campaign table with one entry, for the first campaign, plus a lookup of the campaigns
 * that are unlocked by default. The static constructor runs once before first use and stamps each
 * listed level with its campaign key.
 */
using System.Collections.Generic;
using UnityEngine;


public static class CampaignSetup {

    /// <summary>
    /// Static initializers run in text order, so the table below reads 100 here; if this line were
    /// moved below it, the table would read 0. Changing this value later does not alter the
    /// LevelCount already stored.
    /// </summary>
    public static int maxLevelsPerCampaign = 100;

    public static DictionaryFixed<Campaign, CampaignConfig> Campaigns = new DictionaryFixed<Campaign, CampaignConfig> {
        { Campaign.FirstCampaign, new CampaignConfig {
            Campaign = Campaign.FirstCampaign,
            MusicTrack = new List<MusicTrackKind> {MusicTrackKind.InGame},
            Requirements = new List<Campaign>(),
            Levels = new List<LevelConfig>(),
            LevelCount = maxLevelsPerCampaign,
            DynamicDifficultyFailInterval = new qfloat(0, 0, new List<Curve>() {new Curve(0, maxLevelsPerCampaign, 3)}),
            DynamicDifficultyBonus = new qfloat(0, 0, new List<Curve>() {new Curve(0, maxLevelsPerCampaign, 0.1f)})
        } }
    };

    static CampaignSetup() {
        // FirstCampaign's Levels list is empty, so nothing is stamped for it. A null list only
        // logs a warning.
        foreach (KeyValuePair<Campaign, CampaignConfig> campaign in Campaigns) {
            if (campaign.Value.Levels != null) {
                foreach (LevelConfig level in campaign.Value.Levels)
                    level.Campaign = campaign.Key;
            } else {
                Debug.LogWarning("No levels in campaign: " + campaign.Key);
                continue;
            }
        }
    }

    public static List<CampaignConfig> GetUnlockedByDefaultCampaigns() {
        var result = new List<CampaignConfig>();

        foreach(var config in Campaigns.Values)
        {
            if (config.IsUnlockedByDefault())
            {
                result.Add(config);
            }
        }
        return result;
    }
}
