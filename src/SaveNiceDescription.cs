/*
 * Plain holder for a save summary: levels completed, device and a date-time string.
 */
using System;

public class SaveNiceDescription {
    public int LevelsCompleted;
    public string Device;
    public string DateTime;
}
