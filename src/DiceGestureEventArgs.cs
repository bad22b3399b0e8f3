/// <summary>
/// Describes a gesture that occured on <see cref="DicePlus"/>: the die and the recognizer that saw it.
/// </summary>
public class DiceGestureEventArgs
{
    public DiceGestureEventArgs(DicePlus dicePlus, DiceGestureRecognizerBase sender)
    {
        this.DicePlus = dicePlus;
        this.Sender = sender;
    }

    /// <summary>
    /// Gets the die on which the gesture occured.
    /// </summary>
    public DicePlus DicePlus { get; private set; }

    /// <summary>
    /// Gets the recognizer that recognized the gesture.
    /// </summary>
    public DiceGestureRecognizerBase Sender { get; private set; }
}
