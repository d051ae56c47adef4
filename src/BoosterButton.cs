using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The button of one spell: it casts the spell, or takes back its armed touch, and shows the count,
/// the armed state and the refill progress. The static calls reach every live button of a spell.
/// </summary>
public class BoosterButton : MonoBehaviour
{
	private static readonly List<BoosterButton> buttons = new List<BoosterButton>();

	public SpellKind spell;
	public UIButton button;
	public UILabel countLabel;
	public UIProgressBar progress;
	internal bool armed;

	private void Awake()
	{
		buttons.Add(this);
		EventDelegate.Set(button.onClick, () =>
		{
			if (armed)
			{
				The.gameLogic.UnCastBooster();
			}
			else
			{
				The.gameLogic.CastBooster(spell);
			}
		});
	}

	private void OnDestroy()
	{
		buttons.Remove(this);
	}

	public static void UpdateAllButtons()
	{
		foreach (BoosterButton b in buttons)
		{
			b.countLabel.text = GlobalLogic.GetBoosterCount(b.spell).ToString();
		}
	}

	public static void AnimateBoosterButton(SpellKind spell)
	{
		foreach (BoosterButton b in buttons.FindAll(b => b.spell == spell))
		{
			TweenAlpha.Begin(b.countLabel.gameObject, 0.5f, 1f).from = 0f;
		}
	}

	public static void DisableAllButtons()
	{
		foreach (BoosterButton b in buttons)
		{
			b.button.isEnabled = false;
		}
	}

	public static void SetBoosterState(SpellKind spell, bool armed)
	{
		foreach (BoosterButton b in buttons.FindAll(b => b.spell == spell))
		{
			b.armed = armed;
		}
	}

	public static void SetBoosterProgress(SpellKind spell, float value)
	{
		foreach (BoosterButton b in buttons.FindAll(b => b.spell == spell))
		{
			b.progress.value = value;
		}
	}
}
