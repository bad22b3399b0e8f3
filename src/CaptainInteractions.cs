// Tap-to-preview of a captain: the card preview, switched by its own isPreviewAllowed.
public class CaptainInteractions : CardInteractions
{
    public static new bool isPreviewAllowed = true;

    protected override bool previewAllowed
    {
        get { return isPreviewAllowed; }
    }
}
