/*
 * Calls an action after a delay through a coroutine on the shared helper; WaitForSeconds counts
 * scaled time, so timeScale 0 stalls it.
 */
using System.Collections;
using UnityEngine;

public class MyHelper : Singleton<MyHelper>
{
    /// <summary>
    /// 指定した秒数の後にイベントを呼ぶ
    /// </summary>
    public void WaitCallEvent(float _time, System.Action _event)
    {
        StartCoroutine(WaitCallEventCoroutine(_time, _event));
    }

    private IEnumerator WaitCallEventCoroutine(float _time, System.Action _event)
    {
        yield return new WaitForSeconds(_time);
        _event();
    }
}
