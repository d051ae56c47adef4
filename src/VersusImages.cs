using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The monster portraits. The art is missing, so each kind and size gets a blank placeholder.
/// </summary>
public static class VersusImages {
  static Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

  /// <summary>
  /// A monster of None is shown, and returned, as the Apprentice.
  /// </summary>
  public static void SetTexture(UI2DSprite sprite, ref MonsterKind monster, VersusImageKind size = VersusImageKind.Big) {
    if (monster == MonsterKind.None) {
      monster = MonsterKind.Apprentice;
    }
    string name = monster + "-" + size;
    Texture2D texture;
    if (!textures.TryGetValue(name, out texture)) {
      int side = size == VersusImageKind.Small ? 128 : 256;
      texture = new Texture2D(side, side);
      texture.name = name;
      textures[name] = texture;
    }
    sprite.mainTexture = texture;
  }
}
