using System;

public static class Races {
  /// <summary>
  /// The race's monster from EnumHelper.RaceMonsterKinds; None when the race has none.
  /// </summary>
  public static MonsterKind RaceMonster(Race race) {
    MonsterKind monster;
    EnumHelper.RaceMonsterKinds.TryGetValue(race, out monster);
    return monster;
  }
}
