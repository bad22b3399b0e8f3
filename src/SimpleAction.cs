using System;
using PiratesNamespace;

// Runs its action at once and ends.
public class SimpleAction : GameAction
{
    public ActionSequence parentSequence { get; set; }
    public Action action;

    public virtual void Play()
    {
        if (action != null)
        {
            action();
        }
        parentSequence.notifyEnded(this);
    }
}
