/// <summary>
/// Names one level: its campaign and its index, counted from 1.
/// </summary>
public class CampaignLevelIndex {
  public Campaign campaign;
  public int levelIndex;
}
