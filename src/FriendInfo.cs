/*
 * Holds a friend's scores, nested by campaign, then as integer-keyed level scores.
 */
using System.Collections.Generic;

public class FriendInfo {
  public FriendInfoResponse friendInfoResponse;

  public class FriendInfoResponse {
    public CampaignScores campaigns;
  }

  public class CampaignScores {
    public Dictionary<Campaign, LevelScores> levels;
  }

  public class LevelScores {
    public Dictionary<int, int> levelScores;
  }
}
