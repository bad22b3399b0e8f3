// Stand-in for the game's analytics service wrapper (Analytics.Instance.RegisterView): logs the views it is given.
using UnityEngine;

public class Analytics
{
    public static readonly Analytics Instance = new Analytics();

    public void RegisterView(string name) { Debug.Log("Analytics: view " + name); }
}
