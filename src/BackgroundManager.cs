/*
 * Shows one background chosen at random and hides the rest; Random.Range with int bounds excludes
 * the maximum, so every index can come up.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour
{
    [SerializeField]
    private GameObject[] backgrounds;

    /// <summary>
    /// 背景をランダムに一つ表示
    /// </summary>
    public void SetBackground()
    {
        int index = Random.Range(0, this.backgrounds.Length);
        for (int i = 0; i < this.backgrounds.Length; i++)
        {
            this.backgrounds[i].SetActive(i == index);
        }
    }
}
