using PiratesNamespace;

// One step of an ActionSequence: the sequence sets parentSequence and calls Play();
// the action tells parentSequence.notifyEnded(this) when it is done.
public interface GameAction
{
    ActionSequence parentSequence { get; set; }
    void Play();
}
