/// <summary>
/// Describes a Tap Gesture that occured on <see cref="DicePlus"/>.
/// </summary>
/// <remarks>
/// Example application will send the JSON message of this object into Unity using SendMessage(), it will look like this:
/// {"FaceId":3}
/// </remarks>
public class DiceTapGestureEventArgs : DiceGestureEventArgs
{
    /// <summary>
    /// Creates and instance of DiceTapGestureEventArgs.
    /// </summary>
    public DiceTapGestureEventArgs(DicePlus dicePlus, DiceGestureRecognizerBase sender, int faceId) : base(dicePlus, sender)
    {
        // The face is set only here and fixed by the private setter, so handlers of the message
        // see the face the recognizer passed in.
        this.FaceId = faceId;
    }


    /// <summary>
    /// Gets/Sets Face ID of the Tap Gesture. Can be between 1-6.
    /// </summary>
    public int FaceId { get; private set; }
}
