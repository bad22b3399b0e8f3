/*
 * Flickers a Light by chaining value tweens of its intensity. Each tween runs from the current
 * intensity to a random target in [lightMin, lightMax] over a random time in [timeMin, timeMax],
 * and its completion calls TweenCandleLight again. TweenLight(false) only clears a flag, so the
 * light switches off when the running tween finishes.
 */
using UnityEngine;
using System.Collections;

public class CandleLightAnim: MonoBehaviour {

    private Light _light;
    private string nextTween = "TweenCandleLight";

	public float lightMin = 1f;
	public float lightMax = 5f;
	
	public float timeMin = 0.1f;
	public float timeMax = 0.3f;

	public iTween.EaseType easeType = iTween.EaseType.easeInOutElastic;

	Hashtable ht = new Hashtable();
    private bool lightOn = true;


    void Start()
    {
        // Without a Light the component disables itself and never starts the chain.
        if (!GetComponent<Light>())
        {
            enabled = false;
            return;
        }
        _light = GetComponent<Light>();
        TweenCandleLight();
    }

    public void TweenLight(bool setTween)
    {
        if (!setTween)
        {
            lightOn = false;
        }
        else
        {
            lightOn = true;
            _light.enabled = true;
            TweenCandleLight();
        }
    }

    private void TweenCandleLight() 
	{
        if (lightOn)
        {
            ht.Clear();
            ht.Add("onupdate", "TweenOnUpdateCallBack");
            ht.Add("onupdatetarget", gameObject);
            // Naming this same method as the completion callback is what keeps the flicker
            // looping.
            ht.Add("oncomplete", nextTween);
            ht.Add("oncompletetarget", gameObject);
            ht.Add("from", _light.intensity);
            ht.Add("to", Random.Range(lightMin, lightMax));

            ht.Add("time", Random.Range(timeMin, timeMax));
            ht.Add("easetype", easeType);
            iTween.ValueTo(gameObject, ht);
        }
        else
        {
            _light.enabled = false;
        }
	}
	
	private void TweenOnUpdateCallBack(float lightValue) 
	{
		_light.intensity = lightValue;
	}
}
