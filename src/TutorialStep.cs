/*
 * One tutorial step as a serializable grid: rows, each holding cells.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class TutorialStep {
    public List<TutorialRow> rows;
}
