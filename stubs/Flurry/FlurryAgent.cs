// Stand-in for the Flurry analytics plug-in's FlurryAgent: logs the session and its events.
using UnityEngine;

public class FlurryAgent
{
    public void onStartSession(string apiKey) { Debug.Log("Flurry: session started (" + apiKey + ")"); }

    public void onEndSession() { Debug.Log("Flurry: session ended"); }

    public void logEvent(string eventId) { Debug.Log("Flurry: event " + eventId); }
}
