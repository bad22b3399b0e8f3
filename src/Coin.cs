using UnityEngine;

// A coin of a wallet or a flying coin; value is 1, 5 or 10.
public class Coin : MonoBehaviour
{
    public int value = 1;
}
