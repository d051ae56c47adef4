using System;
using UnityEngine;

public class StarsWidget : MonoBehaviour {
  public UILabel label;

  public void SetLevelConfig(LevelConfig level, int score) {
    label.text = string.Format(Localization.Get("StarsOfTargets"), GetStars(level, score), level.TargetScore, level.TargetScore2, level.TargetScore3);
  }

  /// <summary>
  /// One star for each of TargetScore, TargetScore2 and TargetScore3 that the score reaches.
  /// </summary>
  public static int GetStars(LevelConfig level, int score) {
    int stars = 0;
    foreach (int target in new[] { level.TargetScore, level.TargetScore2, level.TargetScore3 }) {
      if (score >= target) {
        stars++;
      }
    }
    return stars;
  }
}
