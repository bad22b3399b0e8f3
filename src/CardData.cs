using UnityEngine;
using System.Collections.Generic;
using System;
using PiratesNamespace;

/// <summary>
/// A struct-like class that keeps track of card data. Used for passing the
/// information over the network.
/// </summary>
public class CardData
{
    public int Id;
    public CardType Type;
    public CardColor Color;
    public int Coins;
    public int SwagRoll;
    public bool IsWreck;
    public bool HasAdditionalWeapon;

    private static Dictionary<int, int> probabilities = new Dictionary<int, int>() {
        {2, 1},
        {3, 2},
        {4, 3},
        {5, 4},
        {6, 5},
        {7, 6},
        {8, 5},
        {9, 4},
        {10, 3},
        {11, 2},
        {12, 1},
    };

    public int BaseScore {
        get { return Coins * probabilities[SwagRoll]; }
    }

    public int Probability {
        get { return probabilities[SwagRoll]; }
    }

    public CardData() {}
}
