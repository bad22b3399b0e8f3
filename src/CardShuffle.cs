/*
 * Empty component whose Start and Update bodies do nothing when Unity calls them.
 */
using UnityEngine;

public class CardShuffle : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
