using UnityEngine;

// A six-sided die shown by the dice shower (ObjectBuilder.die_d6Prefab, with a DiceFallAnim beside it).
public class Die_d6 : MonoBehaviour
{
    public int face;
}
