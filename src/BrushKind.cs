/// <summary>
/// Lists brush kinds; None is the zero default, the rest follow in order.
/// </summary>
enum BrushKind
{
    None, //+
    Available, //+
    Passable, //+
    Empty, //+
    Candy, //+
    Default, //+
    Cage, //+
    InputGate, //+
    OutputGate, //+
    Jelly, //+
    Collector,
}
