using UnityEngine;
using PiratesNamespace;

// Shows the glow of a player's board while that player is the turning player.
public class ActivePlayerEffects : MonoBehaviour
{
    public GameObject Glow;

    void Update()
    {
        Turn turn = GameManager.instance.CurrentTurn;
        bool active = turn != null && turn.phase != null && turn.phase.TurningPlayer != null
            && turn.phase.TurningPlayer.Controller.gameObject == gameObject;
        if (Glow != null && Glow.activeSelf != active)
            Glow.SetActive(active);
    }

    public void ResetActive()
    {
        if (Glow != null)
            Glow.SetActive(false);
    }
}
