using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The level's HUD: score, moves and seconds left, and what is left of the target.
/// </summary>
public class GameGuiJelly : MonoBehaviour
{
	internal static GameGuiJelly instance;

	public UILabel scoreLabel;
	public UILabel movesLabel;
	public UILabel timeLabel;
	public UILabel targetLabel;
	public GameObject starPrefab;
	public Transform refillButton;
	public float starFlightTime = 0.5f;

	private WinCondition winCondition;

	private void Awake()
	{
		instance = this;
	}

	private void Update()
	{
		if (The.level.IsTimeLimit)
		{
			Sync();
		}
	}

	public void SetWinCondition(WinCondition condition)
	{
		winCondition = condition;
		Sync();
	}

	/// <summary>
	/// A limit the level doesn't have shows blank.
	/// </summary>
	public void Sync()
	{
		GameLogic logic = The.gameLogic;
		scoreLabel.text = logic.score.ToString();
		movesLabel.text = The.level.IsMoveLimit ? (logic.MoveLimit - logic.moves).ToString() : string.Empty;
		timeLabel.text = The.level.IsTimeLimit ? Mathf.CeilToInt(Mathf.Max(0, logic.TimeLimit - logic.passedTime)).ToString() : string.Empty;

		string left;
		switch (winCondition)
		{
		case WinCondition.Scores:
			left = logic.score + "/" + The.level.TargetScore;
			break;
		case WinCondition.DestroyAllJelly:
			left = logic.TotalNoOfJellies.ToString();
			break;
		case WinCondition.DestroyAllChocolate:
			left = logic.TotalNoOfChocolate.ToString();
			break;
		case WinCondition.DestroyAllMovingJelly:
			left = logic.TotalNoOfMovingJellies.ToString();
			break;
		default:
			left = string.Join(", ", The.level.TargetCandies);
			break;
		}

		targetLabel.text = winCondition + " " + left;
	}

	public void AnimateLabel()
	{
		TweenAlpha.Begin(scoreLabel.gameObject, 0.2f, 1f).from = 0.3f;
	}

	/// <summary>
	/// A star flies from the candy to the refill button; onArrived runs when it lands.
	/// </summary>
	public static void AnimateStar(int blocks, CandyObject candy, Action onArrived)
	{
		instance.StartCoroutine(instance.FlyStar(candy.transform.position, onArrived));
	}

	private IEnumerator FlyStar(Vector3 from, Action onArrived)
	{
		GameObject star = NGUITools.AddChild(gameObject, starPrefab);
		for (float t = 0; t < 1; t += Time.deltaTime / starFlightTime)
		{
			star.transform.position = from + (refillButton.position - from) * t;
			yield return null;
		}

		Destroy(star);
		onArrived();
	}
}
