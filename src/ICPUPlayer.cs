using PiratesNamespace;
using PiratesNamespace.AI;

// What the game tells a player that the AI may drive.
public interface ICPUPlayer
{
    void OnPlayerChanged(Player currentPlayer);
    void OnPhaseChanged(Turn turn);
    void OnBid(Player player, int sum);
    void OnRoll(int sum);
    void OnMomentoApplied(int newSum);
    void OnAbleToPlay();
    void OnBid(PlayerData player, int sum);
    bool OnMomentoEnlightened();
    void OnStrongAnklesEnlightened();
}
