/*
 * Serializable holder for the campaigns map's single MapVolume value.
 */
using System;

[Serializable]
public class CampaignsMap
{
	public MapVolume mapVolume;
}
