/*
 * Sets the material's alpha at once or fades it there over time; each call stops any running fade
 * first, so the last request wins.
 */
using System.Collections;
using UnityEngine;

// Fades the alpha of the object's material (a player's enlighter, a fleet stack's cover plane).
public class ChangeColour : MonoBehaviour
{
    public void ChangeAlpha(float alpha, float time = 0f)
    {
        StopAllCoroutines();
        // Coroutines can't start on an inactive object, so it takes the alpha at once, as does a
        // zero or negative time.
        if (time <= 0f || !gameObject.activeInHierarchy)
            SetAlpha(alpha);
        else
            StartCoroutine(Fade(alpha, time));
    }

    IEnumerator Fade(float alpha, float time)
    {
        float start = renderer.material.color.a;
        for (float t = 0f; t < time; t += Time.deltaTime)
        {
            SetAlpha(Mathf.Lerp(start, alpha, t / time));
            yield return null;
        }
        SetAlpha(alpha);
    }

    void SetAlpha(float alpha)
    {
        Color c = renderer.material.color;
        c.a = alpha;
        renderer.material.color = c;
    }
}
