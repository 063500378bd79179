/*
 * Fades a screen in or out through its CanvasGroup alpha over 0.2 seconds of unscaled time,
 * turning it on before a fade in and off after a fade out. Starting either one stops a fade in
 * progress.
 */
using System.Collections;
using UnityEngine;

public class UIAlpha : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(FadeCoroutine(0f, 1f));
    }

    public void Hide()
    {
        StopAllCoroutines();
        StartCoroutine(FadeCoroutine(1f, 0f));
    }

    private IEnumerator FadeCoroutine(float _from, float _to)
    {
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
        float time = 0.0f;
        while (time < 1.0f)
        {
            time += Time.unscaledDeltaTime / 0.2f;
            canvasGroup.alpha = Mathf.Lerp(_from, _to, time);
            yield return null;
        }
        gameObject.SetActive(_to > 0f);
    }
}
