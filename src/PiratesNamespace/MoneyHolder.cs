using UnityEngine;

namespace PiratesNamespace
{
    // Something that owns coins; coins fly from and to its MoneyPivot.
    public interface MoneyHolder
    {
        int Money { get; set; }
        GameObject MoneyPivot { get; }
    }
}
