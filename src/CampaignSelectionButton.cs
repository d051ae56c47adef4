using System;
using UnityEngine;

public class CampaignSelectionButton : MonoBehaviour
{
	public Campaign campaign;

	public void CenterCampaignButton() { throw new NotImplementedException(); }
	public void Disable() { throw new NotImplementedException(); }
}
