/*
 * Runs game actions as an ordered list of steps: every action in a step starts at once, and the
 * next step begins only after all of them have reported back. Add and AddAsNext attach actions and
 * set each one's parentSequence, which is how a finished action finds its way back to notifyEnded.
 * Play starts the head step and records how many completions it is waiting for. notifyEnded counts
 * these down, drops the head step and calls Play again. Sequences can nest: an empty sequence
 * reports to its parent, while a root sequence hands control to CPU players and then destroys its
 * own GameObject.
 */
using System.Collections.Generic;
using PiratesNamespace;
using UnityEngine;


public class ActionSequence : MonoBehaviour, GameAction {
    public float margin = 0.01f;
    /// <summary>
    /// Each inner list is one step whose actions run in parallel; index 0 is always the step
    /// currently playing.
    /// </summary>
    private List<List<GameAction>> Sequence = new List<List<GameAction>>();
    public ActionSequence parentSequence {get;set;}

    public void Add(params GameAction[] data) {
        List<GameAction> step = new List<GameAction>();
        foreach (GameAction g in data) {
            step.Add(g);
            g.parentSequence = this;
        }
        Sequence.Add(step);
    }

    public void Add(List<GameAction> data) {
        foreach (GameAction g in data) {
            g.parentSequence = this;
        }
        Sequence.Add(data);
    }

    public void AddAsNext(params GameAction[] data)
    {
        List<GameAction> step = new List<GameAction>();
        foreach (GameAction g in data)
        {
            step.Add(g);
            g.parentSequence = this;
        }
        // Index 1 places the step right after the one playing; on an empty list Insert(1, ...)
        // throws, so at least one step must already be queued.
        Sequence.Insert(1,step);
    }

    public void AddAsNext(List<GameAction> data)
    {
        foreach (GameAction g in data)
        {
            g.parentSequence = this;
        }
        Sequence.Insert(1, data);
    }

    /// <summary>
    /// Completions still awaited from the head step; Play sets it and the notifyEnded overloads
    /// count it down.
    /// </summary>
    private int parallelCoroutinesAmount = 0;
    public void notifyEnded(GameAction g)
    {
        // With a step of 3 actions the counter goes 3, 2, 1, 0; only the third call gets past the
        // early return, removes the step and plays the next.
        parallelCoroutinesAmount--;
        if (parallelCoroutinesAmount > 0)
        {
            return;
        }
        if (Sequence.Count > 0)
        {
			Sequence.Remove(Sequence[0]);
        }
           Play();
    }

    public void notifyEnded()
    {
        parallelCoroutinesAmount--;
        if (parallelCoroutinesAmount > 0)
        {
            return;
        }
        // Unlike the other overload, this one plays on only if a step was queued, and while the
        // game is paused it parks the sequence in GameManager.pausedSequences instead of playing.
        if (Sequence.Count > 0)
        {
            Sequence.Remove(Sequence[0]);
            if (!GameManager.instance.isPause)
            {
                Play();
            }
            else
            {
                GameManager.instance.pausedSequences.Add(this);
            }
        }
    }

    public void Play() {
        // No steps left means this sequence has finished: a nested one notifies its parent, a root
        // one lets CPU players act after closing any open card preview.
        if(Sequence.Count == 0)
        {
            if(parentSequence != null)
            {
              
                parentSequence.notifyEnded(this);
            }
            else
            {
                foreach(var player in GameManager.instance.Players)
                {
                    if (player.isCpu)
                    {
                        if (CardInteractions.CurrentCard != null)
                        {
                            var interactions = CardInteractions.CurrentCard.GetComponent<CardInteractions>();
                            if (interactions.isPreviewActivated)
                            {
                                interactions.DeactivatePreview();
                            }
                        }
                        player.OnAbleToPlay();
                    }
                }
            }
            // Finishing destroys the sequence's GameObject, so a sequence cannot be replayed after
            // it empties.
            if (this != null && gameObject != null)
            {
                Destroy(gameObject); 
            }
        }
        else
        {
            
            parallelCoroutinesAmount = Sequence[0].Count;
            if(parallelCoroutinesAmount == 0)
            {
                // An empty step would never receive a completion, so it is ended at once; the
                // counter drops to -1, passes the check, and the step is removed.
                notifyEnded(null);
            }
            else
            {
                foreach (GameAction g in Sequence[0])
                {
                    // Every action must eventually call parentSequence.notifyEnded, or the
                    // sequence stays on this step.
                    g.Play();
                }
            }
            
        }
	}

    public override string ToString()
    {
        string result = "[ActionSequence]: \n";
        foreach(List<GameAction> step in Sequence)
        {
            foreach(GameAction action in step)
            {
                result += " "+action.ToString() +" ; ";
            }
            result += "\n";
        }
        return result;
    }
}
