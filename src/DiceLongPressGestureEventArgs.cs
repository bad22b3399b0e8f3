/// <summary>
/// Describes a Long Press Gesture that occured on <see cref="DicePlus"/>.
/// </summary>
/// <remarks>
/// Example application will send the JSON message of this object into Unity using SendMessage(), it will look like this:
/// {"FaceId":2,"IsPressed":true}
/// </remarks>
public class DiceLongPressGestureEventArgs : DiceGestureEventArgs
{
    /// <summary>
    /// Creates and instance of DiceLongPressGestureEventArgs.
    /// </summary>
    public DiceLongPressGestureEventArgs(DicePlus dicePlus, DiceGestureRecognizerBase sender, int faceId, bool isPressed) : base(dicePlus, sender)
    {
        // Both values are set only here. The private setters keep them fixed after construction,
        // so every handler of the message sees what the recognizer passed in.
        this.FaceId = faceId;
        // IsPressed tells whether this event reports the press or its release of the same face.
        this.IsPressed = isPressed;
    }


    /// <summary>
    /// Gets/Sets Face ID of that occured the long press gesture. Can be between 1-6.
    /// </summary>
    public int FaceId { get; private set; }

    /// <summary>
    /// Gets/Sets whether the gesture is pressed or unpressed.
    /// </summary>
    public bool IsPressed { get; private set; }

}
