public enum CardColor
{
    None,
    Blue,
    Red,
    Yellow,
    Green,
    Violet
}
