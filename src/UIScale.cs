/*
 * Base for screens that grow in from nothing and shrink away over 0.2 seconds, turning the object
 * on first and off last. The complete event fires when a show or hide finishes, or at once when
 * Hide meets a screen already off; starting another show or hide stops the running one, whose
 * event then never fires.
 */
using System.Collections;
using UnityEngine;

public class UIScale : MonoBehaviour
{
    private System.Action completeEvent;

    public void SetCompleteEvent(System.Action _completeEvent)
    {
        this.completeEvent = _completeEvent;
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(ScaleCoroutine(0f, 1f));
    }

    public virtual void Hide()
    {
        if (!gameObject.activeSelf)
        {
            OnComplete();
            return;
        }
        StopAllCoroutines();
        StartCoroutine(ScaleCoroutine(1f, 0f));
    }

    // Unscaled time: the pause menu stops the game's time, and the how-to opens from it.
    private IEnumerator ScaleCoroutine(float _from, float _to)
    {
        float time = 0.0f;
        while (time < 1.0f)
        {
            time += Time.unscaledDeltaTime / 0.2f;
            transform.localScale = Vector3.one * Mathf.Lerp(_from, _to, time);
            yield return null;
        }
        gameObject.SetActive(_to > 0f);
        OnComplete();
    }

    private void OnComplete()
    {
        if (this.completeEvent != null)
        {
            this.completeEvent();
        }
    }
}
