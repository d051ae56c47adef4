/*
 * Holds one optional callback for updating the game's language.
 */
using System;

public static class LanguageUtils {
  public static Action UpdateLanguageCallback;
}
