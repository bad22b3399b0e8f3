/// <summary>
/// Five card colours plus None; AI moves pick captains and barges by it.
/// </summary>
public enum CardColor
{
    Blue,
    Red,
    Yellow,
    Green,
    Violet,
    None
}
