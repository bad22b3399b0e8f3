/*
 * Keeps barges grouped by card color and turns game events into barge effects. When a ship of a
 * color gives money, every barge of that color records the paying player as a client. The income
 * step gathers each barge's income action into one sequence.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PiratesNamespace {
public class BargesManager {
    public Dictionary<CardColor, List<Barge>> barges;

    public BargesManager() {
        barges = new Dictionary<CardColor, List<Barge>>();
    }

    public void processShipGaveMoney(Ship s, Player p) {
        if (barges.ContainsKey(s.color)) {
            foreach (Barge b in barges[s.color]) {
                b.addClient(p);
            }
        }
    }
    public ActionSequence processBargesIncomeSeq() {
        ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
        foreach (List<Barge> list in barges.Values) {
            foreach (Barge b in list) {
                seq.Add(b.processIncome());
            }
        }
        return seq;
    }

    public void addBarge(Barge b) {
        if (!barges.ContainsKey(b.color)) {
            barges.Add(b.color, new List<Barge>());
        }
        barges[b.color].Add(b);
    }

    public void removeBarge(Barge b) {
        barges[b.color].Remove(b);
        // Dropping the emptied list keeps the rule that a present key means at least one barge of
        // that color.
        if (barges[b.color].Count == 0) {
            barges.Remove(b.color);
        }
    }
}
}
