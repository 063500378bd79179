/*
 * Brings a button's image from clear to opaque over 0.2 seconds of game time, then calls the given
 * action. Scaled time is used, so the action waits while timeScale is 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIButtonEffect : MonoBehaviour
{
    /// <summary>
    /// ボタンの光を表示してからイベントを呼ぶ
    /// </summary>
    public void Show(System.Action _event)
    {
        StartCoroutine(ShowCoroutine(_event));
    }

    private IEnumerator ShowCoroutine(System.Action _event)
    {
        float time = 0.0f;
        while (time < 1.0f)
        {
            time += Time.deltaTime / 0.2f;
            SetAlpha(Mathf.Lerp(0f, 1f, time));
            yield return null;
        }
        _event();
    }

    public void SetAlpha(float _alpha)
    {
        Image image = GetComponent<Image>();
        Color color = image.color;
        color.a = _alpha;
        image.color = color;
    }
}
