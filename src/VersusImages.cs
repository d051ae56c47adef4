using System;

public static class VersusImages {
  public static void SetTexture(UI2DSprite sprite, ref MonsterKind monster, VersusImageKind size = VersusImageKind.Big) { throw new NotImplementedException(); }
}
