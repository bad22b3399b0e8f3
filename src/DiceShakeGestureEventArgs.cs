/// <summary>
/// Describes a Shake Gesture that occured on <see cref="DicePlus"/>.
/// </summary>
/// <remarks>
/// Example application will send the JSON message of this object into Unity using SendMessage(), it will look like this:
/// {}
/// </remarks>
public class DiceShakeGestureEventArgs : DiceGestureEventArgs
{
    /// <summary>
    /// Creates and instance of DiceShakeGestureEventArgs.
    /// </summary>
    public DiceShakeGestureEventArgs(DicePlus dicePlus, DiceGestureRecognizerBase sender) : base(dicePlus, sender)
    {
    }
}
