using UnityEngine;

/// <summary>
/// A campaign in the selection screen's scrolled row of campaigns.
/// </summary>
public class CampaignSelectionButton : MonoBehaviour
{
	public Campaign campaign;

	/// <summary>
	/// Scrolls the row so that this button is in the middle.
	/// </summary>
	public void CenterCampaignButton()
	{
		Vector3 row = transform.parent.localPosition;
		transform.parent.localPosition = new Vector3(-transform.localPosition.x, row.y, row.z);
	}

	public void Disable()
	{
		GetComponent<UIButton>().isEnabled = false;
	}
}
