/*
 * Abstract base for special cards. Each subclass lists the drop handlers it can target and builds
 * the action sequence that plays it onto one of them.
 */
using System;
using System.Collections.Generic;
using PiratesNamespace;

[Serializable]
public abstract class SpecialCard: Card
{
    public bool isInstant;
    public bool requiresChoice;
    public bool isWaiting;

    public abstract ActionSequence playSequence(Player owner, DropHandler d);
    public abstract List<DropHandler> playableHandlers(Player owner);

    protected SpecialCard() : base()
    { }

    public override string ToString()
    {
        return this.GetType().ToString();
    }

}
