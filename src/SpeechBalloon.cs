/*
 * Shows a localized hint balloon. Text is set through text or setPendingTextForBoarding, the
 * balloon sprite is resized to the printed label, and FadeIn and FadeOut tween the alpha of both
 * label and sprite with iTween. FadeIn subscribes to FingerGestures taps; the tap handler gives
 * the balloon a collider and fades it out when a tap hits it, and FadeOut removes both. hintShown
 * makes a repeated FadeIn or FadeOut call do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PiratesNamespace;
using System.Text;

public class SpeechBalloon : MonoBehaviour
{

	public UILabel label;
	public UISprite balloon;

	private string _text;
	private bool _needToShowHint;
	
	private Hashtable ht = new Hashtable();
	public string pendingText = string.Empty;

    /// <summary>
    /// _text keeps the key as given, while the label shows its translation from the speechBalloons
    /// table.
    /// </summary>
    public string text
    {
        get { return _text;}
        set {
            _text = value;
            label.text = Language.Get(value, "speechBalloons");
            resizeToText();
        }
    }

    /// <summary>
    /// Three colours give hint 1, then "A, B", the translated OR, then C and hint 2. Unlike the
    /// text setter, this leaves pendingText untouched, so the sentence stays on screen only with
    /// FadeIn(false); the default FadeIn replaces it with pendingText.
    /// </summary>
    public void setPendingTextForBoarding(List<CardColor> colors)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(Language.Get("BOARDING_HINT_1", "speechBalloons")).Append(" ");
        for (int i = 0; i < colors.Count; i++)
        {
            sb.Append(Language.Get(colors[i].ToString(), "speechBalloons"));
            if (i != colors.Count - 1)
            {
                if (i != colors.Count - 2)
                {
                    sb.Append(", ");
                }
                else
                {
                    sb.Append(" ").Append(Language.Get("OR", "speechBalloons")).Append(" ");
                }
            }
        }
        sb.Append(" ");
        sb.Append(Language.Get("BOARDING_HINT_2", "speechBalloons"));
        
        _text = sb.ToString();
        label.text = _text;
        resizeToText();
    }

	/// <summary>
	/// Clearing the flag fades out a shown hint, or otherwise cancels every pending Invoke on this
	/// component.
	/// </summary>
	public bool needToShowHint
	{
		get { return _needToShowHint; }
		set
		{
			_needToShowHint = value;
			if (!value)
			{
				if (hintShown)
				{
					FadeOut();
				}
				else
				{
					CancelInvoke();
				}
			}
		}
	}

	public bool hintShown { get; private set; }

	public void FadeIn(bool translateText = true)
	{
		// With hints turned off, the balloon still appears during FirstPlayerChoicePhase.
		if (!GameManager.instance.showHints)
		{
			if (GameManager.instance.CurrentTurn == null || !(GameManager.instance.CurrentTurn.phase is FirstPlayerChoicePhase))
			{
				return;
			}
		}
		
		if (hintShown) return;
		
		hintShown = true;
		FingerGestures.OnTap += FingerGestures_OnTap;

		if (translateText) text = pendingText;

		// Alpha is set to the tween's start value at once, before iTween's first update.
		TweenOnUpdateCallBack(0f);

		// ht is reused for each tween; iTween calls TweenOnUpdateCallBack on this object with a
		// value going from 0 to 1 over 0.5 seconds.
		ht.Clear();
		ht.Add("onupdate", "TweenOnUpdateCallBack");
		ht.Add("onupdatetarget", gameObject);
		ht.Add("from", 0f);
		ht.Add("to", 1f);
		ht.Add("time", 0.5f);
		ht.Add("easetype", iTween.EaseType.easeInOutSine);
		iTween.ValueTo(gameObject, ht);

		SoundsManager.Instance.PlaySound(SoundsManager.SoundName.TOOLTIP);
	}

	public void FadeInIfNeeded()
	{
	    if (needToShowHint) FadeIn();
	}

	public void FadeOut()
	{
		if (!hintShown) return;

		hintShown = false;
		// Removes the collider that the tap handler added.
		Destroy(collider);
		FingerGestures.OnTap -= FingerGestures_OnTap;

		TweenOnUpdateCallBack(1f);

		ht.Clear();
		ht.Add("onupdate", "TweenOnUpdateCallBack");
		ht.Add("onupdatetarget", gameObject);
		ht.Add("from", 1f);
		ht.Add("to", 0f);
		ht.Add("time", 0.5f);
		ht.Add("easetype", iTween.EaseType.easeInOutSine);
		iTween.ValueTo(gameObject, ht);

		SoundsManager.Instance.PlaySound(SoundsManager.SoundName.TOOLTIP);
	}

	void TweenOnUpdateCallBack(float value)
	{
		Color tlabel = label.color;
		tlabel.a = value;
		label.color = tlabel;

		Color tballoon = balloon.color;
		tballoon.a = value;
		balloon.color = tballoon;
	}

	void resizeToText()
	{
		// The balloon's x and y scale follow the wrapped printed size of the label times a fixed
		// factor; z is kept.
		Vector2 size = label.font.CalculatePrintedWrappedSize(label.text, true, UIFont.SymbolStyle.Uncolored, 6.5f);
		size.x *= 81;
		size.y *= 81;
		balloon.transform.localScale = new Vector3(size.x, size.y, balloon.transform.localScale.z);
	}

	public void FingerGestures_OnTap(Vector2 fingerPos)
	{
		// While shown, every tap adds an enlarged widget collider before the raycast, so that same
		// tap can already hit the balloon and fade it out.
		if (hintShown)
		{
			NGUITools.AddWidgetCollider(gameObject);
			(collider as BoxCollider).size = new Vector3((collider as BoxCollider).size.x, (collider as BoxCollider).size.y * 1.2f, 10);
			(collider as BoxCollider).center = new Vector3((collider as BoxCollider).center.x, 20, (collider as BoxCollider).center.z);
		}
		
		Ray ray = GameManager.getInstance().CurrentCamera.ScreenPointToRay(fingerPos);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
		{
			GameObject go = hit.collider.gameObject;
			if (go == gameObject)
			{
				FadeOut();
			}
		}
	}
}
