/*
 * Keeps, for each connected die, which face is current and which faces lie left, right, up and
 * down of it, and turns each new face readout into a turn message. OnConnect subscribes to
 * readouts and seeds a fixed starting layout. onFaceReadout matches each readout to a neighbor,
 * sends that direction, rotates the layout and records the new face. OnDisconnect drops the
 * layout, so later readouts from that die are ignored.
 */
using System.Collections.Generic;

/// <summary>
/// This recognizer is able to recognize Turn gestures.
/// </summary>
public class DiceTurnGesture : DiceGestureRecognizerBase
{
    /// <summary>
    /// The constructor of the DiceTurnGesture.
    /// </summary>
    public DiceTurnGesture()
    {
    }


    /// <summary>
    /// Initializes the DiceGestureRecognizerBase properties.
    /// </summary>
    protected new void Awake()
    {
        // Awake hides the base method with new, so base.Awake must still be called; the table has
        // to exist before any OnConnect writes to it.
        base.Awake();
        this.connectedDiceTurnData = new Dictionary<DicePlus, TurnGestureData>();
    }

    /// <summary>
    /// The default Unity message for this gesture recognizer.
    /// </summary>
    public override string GetDefaultEventMessageName()
    {
        return "OnDiceTurn";
    }

    /// <summary>
    /// Method used by <see cref="OmniConnect"/> to connect <see cref="DicePlus"/>.
    /// </summary>
    /// <param name="dicePlus">The DicePlus instance.</param>
    protected override void OnConnect(DicePlus dicePlus)
    {
        base.OnConnect(dicePlus);
        dicePlus.subscribeFaceReadouts();

        // The layout assumes 1 is current, with 2 left, 5 right, 4 up, 3 down and 6 as the free
        // face; the indexer below overwrites any earlier entry, so a reconnect resets the layout.
        TurnGestureData dicePlusSpecificData = new TurnGestureData();
        dicePlusSpecificData.CurrentNumber = 1;
        dicePlusSpecificData.DownNumber = 3;
        dicePlusSpecificData.FreeNumber = 6;
        dicePlusSpecificData.LeftNumber = 2;
        dicePlusSpecificData.RightNumber = 5;
        dicePlusSpecificData.UpNumber = 4;
        connectedDiceTurnData[dicePlus] = dicePlusSpecificData;
    }

    /// <summary>
    /// Method used by <see cref="OmniConnect"/> to disconnect <see cref="DicePlus"/>.
    /// </summary>
    /// <param name="dicePlus">The DicePlus instance.</param>
    protected override void OnDisconnect(DicePlus dicePlus)
    {
        connectedDiceTurnData.Remove(dicePlus);
        base.OnDisconnect(dicePlus);
    }


    /// <summary>
    /// Up and down stay put: the old free face becomes left, the old right face becomes free, and
    /// the old current face goes right. From the start layout, a readout of 2 gives left 6, free 5,
    /// right 1.
    /// </summary>
    private void TurnLeft(TurnGestureData currentDiceTurnData)
    {
        currentDiceTurnData.LeftNumber = currentDiceTurnData.FreeNumber;
        currentDiceTurnData.FreeNumber = currentDiceTurnData.RightNumber;
        currentDiceTurnData.RightNumber = currentDiceTurnData.CurrentNumber;
    }

    private void TurnRight(TurnGestureData currentDiceTurnData)
    {
        currentDiceTurnData.RightNumber = currentDiceTurnData.FreeNumber;
        currentDiceTurnData.FreeNumber = currentDiceTurnData.LeftNumber;
        currentDiceTurnData.LeftNumber = currentDiceTurnData.CurrentNumber;
    }

    /// <summary>
    /// Same shift on the vertical axis, leaving left and right untouched.
    /// </summary>
    private void TurnUp(TurnGestureData currentDiceTurnData)
    {
        currentDiceTurnData.UpNumber = currentDiceTurnData.FreeNumber;
        currentDiceTurnData.FreeNumber = currentDiceTurnData.DownNumber;
        currentDiceTurnData.DownNumber = currentDiceTurnData.CurrentNumber;
    }

    private void TurnDown(TurnGestureData currentDiceTurnData)
    {
        currentDiceTurnData.DownNumber = currentDiceTurnData.FreeNumber;
        currentDiceTurnData.FreeNumber = currentDiceTurnData.UpNumber;
        currentDiceTurnData.UpNumber = currentDiceTurnData.CurrentNumber;
    }

    public override void onFaceReadout(DicePlus dicePlus, long time, int face, string errorMsg)
    {
        TurnGestureData currentDiceTurnData = null;
        if (!connectedDiceTurnData.TryGetValue(dicePlus, out currentDiceTurnData))
            return;

        // this is no-op. This means, we don't care about current number readout, nor we don't
        // care about 0 readout, nor old messages
        if (currentDiceTurnData == null || time < currentDiceTurnData.LastFaceReadoutTime || face == (int)DicePlusConnector.FaceNumber.NONE || face == currentDiceTurnData.CurrentNumber)
            return;

        // The time is stored before the face is matched, so an unmatched readout still moves the
        // cut-off for older messages; a readout with the same time as the last one still passes.
        currentDiceTurnData.LastFaceReadoutTime = time;

        // Turn
        if (face == currentDiceTurnData.LeftNumber)
        {
            // The helpers read CurrentNumber, so it must still hold the old face until the
            // assignment after the branches.
            SendGestureMessage(new DiceTurnGestureEventArgs(dicePlus, this, TurnDirection.Left));
            TurnLeft(currentDiceTurnData);
        }
        else if (face == currentDiceTurnData.RightNumber)
        {
            SendGestureMessage(new DiceTurnGestureEventArgs(dicePlus, this, TurnDirection.Right));
            TurnRight(currentDiceTurnData);
        }
        else if (face == currentDiceTurnData.UpNumber)
        {
            SendGestureMessage(new DiceTurnGestureEventArgs(dicePlus, this, TurnDirection.Up));
            TurnUp(currentDiceTurnData);
        }
        else if (face == currentDiceTurnData.DownNumber)
        {
            SendGestureMessage(new DiceTurnGestureEventArgs(dicePlus, this, TurnDirection.Down));
            TurnDown(currentDiceTurnData);
        }
        else
        {
            // Maybe we've missed an update so we can't really infer the rotation correctly.
            return;
        }

        // Reached only when one of the four neighbors matched; a readout of the free face, or any
        // other value, leaves the layout unchanged.
        currentDiceTurnData.CurrentNumber = face;
    }


    /// <summary>
    /// Each member names the neighbor slot whose face became current.
    /// </summary>
    public enum TurnDirection
    {
        /// <summary>
        /// Detects a turn down.
        /// </summary>
        Down,
        /// <summary>
        /// Detects a turn left.
        /// </summary>
        Left,
        /// <summary>
        /// Detects a turn right.
        /// </summary>
        Right,
        /// <summary>
        /// Detects a turn up.
        /// </summary>
        Up,
    }


    /// <summary>
    /// Keyed by die, so several dice each keep their own layout.
    /// </summary>
    private Dictionary<DicePlus, TurnGestureData> connectedDiceTurnData;

    private class TurnGestureData
    {
        public int CurrentNumber;
        public int DownNumber;
        public int FreeNumber;
        public long LastFaceReadoutTime;
        public int LeftNumber;
        public int RightNumber;
        public int UpNumber;
    }
}
