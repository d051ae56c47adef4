using UnityEngine;

/// <summary>
/// A level on the map: completed, active (unlocked, not completed yet) or locked. Level 1 is always unlocked.
/// </summary>
public class LevelButtonNewUnity : MonoBehaviour
{
	public int levelIndex;
	public Campaign campaign;
	public int subLevelIndex;
	public GameObject textureOnCompleted;
	public GameObject textureOnActive;

	public void SetLevelIndex(int index)
	{
		levelIndex = index;
		CampaignProgress progress = ProgressLogic.GetCampaignProgress(campaign);
		bool completed = progress != null && progress.levelScores.ContainsKey(index);
		textureOnCompleted.SetActive(completed);
		textureOnActive.SetActive(!completed && index <= (progress == null ? 1 : progress.maxUnlockedLevelIndex));
	}

	/// <summary>
	/// An unlocked level opens through the difficulty selector, or the campaign's unlock popup.
	/// </summary>
	void OnClick()
	{
		if (textureOnCompleted.activeSelf || textureOnActive.activeSelf)
		{
			GuiBase.ShowReplayThisLevelPopup(new CampaignLevelIndex { campaign = campaign, levelIndex = levelIndex });
		}
	}
}
