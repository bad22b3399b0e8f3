/// <summary>
/// Names the phase kinds, with None as the default value.
/// </summary>
public enum PhaseType
{
    None,
    FirstPlayerChoice,
    Auction,
    CardChoice,
    Roll
}
