using System.Collections.Generic;
using UnityEngine;

public class BackButtonManager : Singleton<BackButtonManager>
{
    private List<KeyValuePair<GameObject, System.Action>> backButtonUIs = new List<KeyValuePair<GameObject, System.Action>>();

    /// <summary>
    /// 戻るキーで閉じるUIを登録
    /// </summary>
    public void AddBackButtonUI(GameObject _ui, System.Action _onBack)
    {
        this.backButtonUIs.Add(new KeyValuePair<GameObject, System.Action>(_ui, _onBack));
    }

    private void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
        {
            return;
        }
        // Screens closed by their own buttons are dropped first, so the key closes the newest open one.
        this.backButtonUIs.RemoveAll(item => item.Key == null || !item.Key.activeSelf);
        if (this.backButtonUIs.Count == 0)
        {
            GUIManager.Instance.ShowByeUI();
            return;
        }
        System.Action onBack = this.backButtonUIs[this.backButtonUIs.Count - 1].Value;
        this.backButtonUIs.RemoveAt(this.backButtonUIs.Count - 1);
        onBack();
    }
}
