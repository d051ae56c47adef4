/*
 * Spell setup whose constructor fills AvailableSpells, giving the first campaign six spell kinds
 * that each map to 1.
 */
using UnityEngine;


public class SpellSetup : SpellSetupAbstract
{
	public SpellSetup() {
		AvailableSpells = new DictionaryFixed<Campaign, DictionaryFixed<SpellKind, int>> {
			{ Campaign.FirstCampaign, new DictionaryFixed<SpellKind, int> {
				{ SpellKind.AddMoves, 1 },
                { SpellKind.AddTime, 1 },
                { SpellKind.QuadKiller, 1 },
                { SpellKind.AirBalloon, 1 },
                { SpellKind.Shuffle, 1 },
                { SpellKind.CrossRocket, 1 }
			}}
		};
	}
}
