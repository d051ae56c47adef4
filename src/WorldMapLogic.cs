using UnityEngine;

/// <summary>
/// The campaign map; its level buttons show the save's progress.
/// </summary>
public class WorldMapLogic : MonoBehaviour
{
	static WorldMapLogic instance;

	public CampaignsMap CampaignsMap = new CampaignsMap();

	void Awake()
	{
		instance = this;
		Saves.CheckProgress();
	}

	public static WorldMapLogic GetInstance()
	{
		return instance;
	}
}
