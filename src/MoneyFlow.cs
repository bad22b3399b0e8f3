/*
 * Coroutine action that moves money between two MoneyHolder objects with a coin animation. The
 * amount is capped at the giver's balance and split greedily into 10, 5 and 1 coins. These fly one
 * after another from the giver's pivot to the taker's, each for Coin_Time seconds. Balances change
 * only after every coin has landed and been destroyed, and then the parent sequence is notified.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoneyFlow : PiratesNamespace.CoroutineAction
{
    float Coin_Time = 0.5f;
    int Rolls_Amount = 1;

    PiratesNamespace.MoneyHolder giving;
    PiratesNamespace.MoneyHolder taking;
    int amount;

    public MoneyFlow(PiratesNamespace.MoneyHolder giving, PiratesNamespace.MoneyHolder taking, int amount)
    {
        this.giving = giving;
        this.taking = taking;
        this.amount = amount;
    }
    
    public override IEnumerator getCoroutine()
    {
        int actualAmount = amount;
        if (actualAmount > giving.Money)
        {
            actualAmount = giving.Money;
        }

        int amountLeft = actualAmount;

        List<Coin> coins = new List<Coin>();
        

        // Greedy split: 27 gives coins 10, 10, 5, 1, 1.
        while (amountLeft >= 10)
        {
            coins.Add(GameManager.getInstance().Builder.buildCoin(10));

            coins[coins.Count - 1].transform.localScale = new Vector3(1f, 1f, 1f);
            amountLeft -= 10;
        }
        while (amountLeft >= 5)
        {
            coins.Add(GameManager.getInstance().Builder.buildCoin(5));

            coins[coins.Count - 1].transform.localScale = new Vector3(1f, 1f, 1f);
            amountLeft -= 5;
        }

        while (amountLeft >= 1)
        {
            coins.Add(GameManager.getInstance().Builder.buildCoin(1));

            coins[coins.Count - 1].transform.localScale = new Vector3(1f, 1f, 1f);
            amountLeft--;
        }

        foreach (Coin c in coins)
        {
            c.transform.parent = giving.MoneyPivot.transform;
            c.transform.localPosition = Vector3.zero;
        }
        

        
        // Total run time is one slot per coin, so 5 coins take 2.5 seconds; with no coins it is 0
        // and the loop below is skipped.
        time = coins.Count*Coin_Time;

        float t0 = Time.realtimeSinceStartup;
        float s = 0f;
        while (s < time)
        {
            foreach (Coin c in coins)
            {
                // Each coin gets its own slot: coin 2 has t from 0 to 1 while s runs from 1.0 to
                // 1.5, and is hidden outside that window.
                float t = (s - coins.IndexOf(c)* Coin_Time)/ Coin_Time;
                if (t <=0 || t>=1)
                {
                    c.renderer.enabled = false;
                }
                else
                {
                    c.renderer.enabled = true;
                    c.transform.position = new Vector3(Mathf.Lerp(giving.MoneyPivot.transform.position.x, taking.MoneyPivot.transform.position.x, t),
                    taking.MoneyPivot.transform.position.y,
                    Mathf.Lerp(giving.MoneyPivot.transform.position.z, taking.MoneyPivot.transform.position.z, t));

                    // With Rolls_Amount 1 each coin makes one full turn on all three axes during
                    // its flight.
                    c.transform.rotation = Quaternion.Euler(Mathf.Lerp(0, 360, ((t * Rolls_Amount) % 1)), Mathf.Lerp(0, 360, ((t * Rolls_Amount) % 1)), Mathf.Lerp(0, 360, ((t * Rolls_Amount) % 1)));
                }
            }
            yield return 0;
            s = Time.realtimeSinceStartup - t0;
        }
        

        foreach (Coin c in coins)
        {
            UnityEngine.Object.Destroy(c.gameObject);
        }

        giving.Money -= actualAmount;
        taking.Money += actualAmount;

        parentSequence.notifyEnded(this);
    }


}
