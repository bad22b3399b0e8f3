using System.Collections;
using UnityEngine;

// Tap-to-preview of a card: a tap on the card lifts it large in front of the camera, a second tap
// puts it back. A playable card that is exposed pulses (Pulser) as a hint.
public class CardInteractions : MonoBehaviour
{
    public static bool isPreviewAllowed = true;
    public static bool isAnimationAllowed = true;
    public static bool TapStartedWithResume;   // the touch that closed the pause menu; no preview from it
    public static GameObject CurrentCard;      // the previewed card

    public bool canPreview = true;
    public bool isPreviewActivated;
    public bool isReturning;
    public float animDuration = 0.4f;
    public float previewDistance = 2f;   // from the camera
    public float previewScale = 2f;

    Pulser pulser;
    Vector3 restPosition;
    Quaternion restRotation;
    Vector3 restScale;

    public bool isHintAnimation
    {
        get { return pulser != null && pulser.isPulsing; }
    }

    public bool isHintAnimationEnd
    {
        get { return pulser != null && pulser.isPulsingEnd; }
    }

    protected virtual bool previewAllowed
    {
        get { return isPreviewAllowed; }
    }

    void OnEnable()
    {
        FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
        FingerGestures.OnTap += FingerGestures_OnTap;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
        FingerGestures.OnTap -= FingerGestures_OnTap;
    }

    void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        TapStartedWithResume = false;
    }

    void FingerGestures_OnTap(Vector2 fingerPos)
    {
        if (TapStartedWithResume || GameManager.instance.isPause || isReturning)
            return;
        if (!isPreviewActivated && (!canPreview || !previewAllowed || !isAnimationAllowed || CurrentCard != null))
            return;
        RaycastHit hit;
        if (Physics.Raycast(GameManager.getInstance().CurrentCamera.ScreenPointToRay(fingerPos), out hit)
            && hit.collider.gameObject == gameObject)
        {
            if (isPreviewActivated)
                DeactivatePreview();
            else
                ActivatePreview();
        }
    }

    public void ActivatePreview()
    {
        if (isPreviewActivated)
            return;
        isPreviewActivated = true;
        CurrentCard = gameObject;
        restPosition = transform.localPosition;
        restRotation = transform.localRotation;
        restScale = transform.localScale;
        Camera cam = GameManager.getInstance().CurrentCamera;
        Vector3 pos = cam.ScreenToWorldPoint(new Vector3(Screen.width / 2f, Screen.height / 2f, previewDistance));
        Vector3 camAngles = cam.transform.rotation.eulerAngles;   // face up towards the camera
        Tweener.TweenObjectTo(gameObject, pos, new Vector3(camAngles.x - 90f, camAngles.y, 0f), restScale * previewScale,
            iTween.EaseType.easeInOutExpo, iTween.EaseType.easeInOutExpo, iTween.EaseType.easeInOutExpo, animDuration);
    }

    public void DeactivatePreview()
    {
        if (!endPreview())
            return;
        Tweener.TweenObjectToLocal(gameObject, restPosition, restRotation.eulerAngles, restScale,
            iTween.EaseType.easeInOutExpo, iTween.EaseType.easeInOutExpo, iTween.EaseType.easeInOutExpo, animDuration);
    }

    // Ends the preview of a card that is being moved elsewhere: only its size goes back.
    public void DnDPreview()
    {
        if (!endPreview())
            return;
        Hashtable args = new Hashtable();
        args.Add("scale", restScale);
        args.Add("time", animDuration);
        iTween.ScaleTo(gameObject, args);
    }

    bool endPreview()
    {
        if (!isPreviewActivated)
            return false;
        isPreviewActivated = false;
        if (CurrentCard == gameObject)
            CurrentCard = null;
        return true;
    }

    public void ActivateHint()
    {
        if (pulser == null)
            pulser = gameObject.AddComponent<Pulser>();
        pulser.ActivateHint();
    }

    public void DeactivateHint()
    {
        if (pulser != null)
            pulser.DeactivateHint();
    }

    // CardDragNDrop moves a card without turning it, so a drag leaves no rotation to undo.
    public void EndRotationWhileDragging()
    {
    }
}
