using System;
using UnityEngine;

public class WorldMapLogic : MonoBehaviour
{
	public CampaignsMap CampaignsMap = new CampaignsMap();

	public static WorldMapLogic GetInstance() { throw new NotImplementedException(); }
}
