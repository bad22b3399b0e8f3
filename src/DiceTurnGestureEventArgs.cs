/// <summary>
/// Describes a Turn Gesture that occured on <see cref="DicePlus"/>.
/// </summary>
/// <remarks>
/// Example application will send the JSON message of this object into Unity using SendMessage(), it will look like this:
/// {"TurnDirection":0}
/// </remarks>
public class DiceTurnGestureEventArgs : DiceGestureEventArgs
{
    /// <summary>
    /// Creates and instance of DiceTurnGestureEventArgs.
    /// </summary>
    public DiceTurnGestureEventArgs(DicePlus dicePlus, DiceGestureRecognizerBase sender, 
        DiceTurnGesture.TurnDirection turnDirection) : base(dicePlus, sender)
    {
        // Fixed after construction. By the enum's declaration order, a TurnDirection of 0, as in
        // the example message, means Down; 1 is Left, 2 Right and 3 Up.
        this.TurnDirection = turnDirection;
    }


    /// <summary>
    /// Gets/Sets what's the Turn Direction.
    /// </summary>
    public DiceTurnGesture.TurnDirection TurnDirection { get; private set; }
}
