/*
 * A serializable row of tutorial cells; TutorialStep keeps a list of these.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class TutorialRow {
    public List<TutorialCell> cells;
}
