using UnityEngine;
using PiratesNamespace;

// The bank: coins fly between it and the players. Only the last of several payments holds its sequence
// until its coins have landed; the others fly on their own.
public class Bank : MonoBehaviour
{
    public ActionSequence paySequence(Player player, int amount, bool last)
    {
        if (last)
            return player.giveMoneySequence(gameObject, amount);
        ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
        SimpleAction pay = new SimpleAction();
        pay.action += () =>
        {
            player.giveMoneyAnimationOnly(gameObject, amount);
            player.Points += amount;
            player.Money += amount;
            player.ActualAmount = player.Money;
            player.Wallet.refresh(player.Money);
        };
        seq.Add(pay);
        return seq;
    }

    // The player has already paid (Player.payBankSequence); only the coins fly.
    public ActionSequence giveMoneySequence(Player player, int amount, bool last)
    {
        ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
        SimpleAction fly = last ? new ITweenAction() : new SimpleAction();
        fly.action += () =>
        {
            Transform from = player.Controller.transform;
            Vector3 center = (from.position + transform.position) / 2 + new Vector3(0, 0.3f, 0);
            if (last)
                MoneyFlowTween.instance.parentSequence = seq;
            MoneyFlowTween.instance.SendMoney(from, transform, center, amount, false, last, true);
        };
        seq.Add(fly);
        return seq;
    }
}
