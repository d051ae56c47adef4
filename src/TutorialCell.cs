/*
 * One serializable tutorial grid cell: shown or not, movable or not.
 */
using System;

[Serializable]
public class TutorialCell {
    public bool isVisible;
    public bool canMove;
}
