/// <summary>
/// The kinds of card, Ship and the specials; AI moves find table cards by kind.
/// </summary>
public enum CardType
{
    Ship,
    AdditionalWeapon,
    Barge,
    BlackBeard,
    Boarding,
    CrewRiot,
    DiceGame,
    EasySwag,
    KrakenAttack,
    Momento,
    StrongAnkles,
    Virtuoso
}
