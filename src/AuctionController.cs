using System.Collections.Generic;
using UnityEngine;
using PiratesNamespace;

// The auction board in the table centre. The turning human drops wallet coins on it (they leave the
// player's money, Labels[id] shows the bid) and taps Controllers[id] to submit: with coins dropped it
// is the bid, which the phase takes or refuses (the coins go back); with none the player passes.
public class AuctionController : MonoBehaviour, DropHandler
{
    public List<UILabel> Labels;
    public List<GameObject> Controllers;
    public Material passed;
    public bool isActive;
    public AuctionPhase phase;

    int[] amounts;              // coins dropped and not yet submitted, by player id
    List<Material> materials;   // the controllers' own materials, put back for each auction

    public bool hasDragOn { get; private set; }

    GameObject DropHandler.gameObject
    {
        get { return gameObject; }
    }

    void OnEnable()
    {
        FingerGestures.OnTap += FingerGestures_OnTap;
    }

    void OnDisable()
    {
        FingerGestures.OnTap -= FingerGestures_OnTap;
    }

    public void init(AuctionPhase phase)
    {
        reset();
        this.phase = phase;
    }

    public void reset()
    {
        if (materials == null)
        {
            materials = new List<Material>();
            foreach (GameObject c in Controllers)
                materials.Add(c.renderer.material);
        }
        for (int i = 0; i < Controllers.Count; i++)
            Controllers[i].renderer.material = materials[i];
        foreach (UILabel label in Labels)
            label.text = "";
        amounts = new int[Labels.Count];
        isActive = false;
        phase = null;
    }

    public void refreshFingerGestures()
    {
        FingerGestures.OnTap -= FingerGestures_OnTap;
        FingerGestures.OnTap += FingerGestures_OnTap;
    }

    // Gives the player's dropped coins back.
    public void clearAmount(Player p)
    {
        p.Money += amounts[p.id];
        p.Points += amounts[p.id];
        p.ActualAmount = p.Money;
        p.Wallet.refresh(p.Money);
        amounts[p.id] = 0;
        Labels[p.id].text = p.CurrentBid > 0 ? p.CurrentBid.ToString() : "";
    }

    // The turning player's total bid (a human's tap, or the AI): above the current price or with coins
    // dropped it goes to the phase, the money not yet on the board leaving the player, and a refused
    // bid gives it back; otherwise the player passes.
    public void Submit(int amount)
    {
        Player p = phase.TurningPlayer;
        p.Wallet.stopAnimation();
        if (amount > phase.currentPrice || amounts[p.id] > 0)
        {
            int add = amount - p.CurrentBid - amounts[p.id];
            p.Money -= add;
            p.Points -= add;
            p.ActualAmount = p.Money;
            amounts[p.id] += add;
            int previousBid = p.CurrentBid;
            p.CurrentBid = amount;
            GameManager.instance.CurrentTurn.bid(amount);
            if (phase.currentWinner == p && phase.currentPrice == amount)
                amounts[p.id] = 0;
            else
            {
                p.CurrentBid = previousBid;
                clearAmount(p);
            }
        }
        else
        {
            clearAmount(p);
            Controllers[p.id].renderer.material = passed;
            GameManager.instance.CurrentTurn.passBid();
        }
    }

    void FingerGestures_OnTap(Vector2 fingerPos)
    {
        if (!isActive || phase == null || phase.TurningPlayer.isCpu || GameManager.instance.isPause)
            return;
        Player p = phase.TurningPlayer;
        RaycastHit hit;
        if (Physics.Raycast(GameManager.getInstance().CurrentCamera.ScreenPointToRay(fingerPos), out hit)
            && hit.collider.gameObject == Controllers[p.id])
        {
            Submit(p.CurrentBid + amounts[p.id]);
        }
    }

    public bool handleDrop(GameObject g)
    {
        hasDragOn = false;
        Coin coin = g.GetComponent<Coin>();
        if (!isActive || phase == null || coin == null || coin.value > phase.TurningPlayer.Money)
            return false;
        Player p = phase.TurningPlayer;
        p.Wallet.stopAnimation();
        amounts[p.id] += coin.value;
        p.Money -= coin.value;
        p.Points -= coin.value;
        p.ActualAmount = p.Money;
        p.Wallet.refresh(p.Money);
        Labels[p.id].text = (p.CurrentBid + amounts[p.id]).ToString();
        return true;
    }

    public void handleDragEnter(GameObject g)
    {
        hasDragOn = true;
    }

    public void handleDragExit(GameObject g)
    {
        hasDragOn = false;
    }
}
