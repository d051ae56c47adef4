/// <summary>
/// Widget display states.
/// </summary>
public enum WidgetState
{
    Normal,  // Normal display
    Hover,   // Normal display + mouse hovers over it
    Pressed, // Pressed or selected
    Disabled,// Disabled state
    Active,  // Hover + Pressed
    Passive, // Normal + Pressed
}
