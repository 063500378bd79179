/*
 * Sets its Image's fill from a 0–1 value and stretches the bar sideways by a whole-number factor.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeamEnergy : MonoBehaviour
{
    public void SetValue(float _value)
    {
        GetComponent<Image>().fillAmount = _value;
    }

    /// <summary>
    /// バーを横にn倍に伸ばす
    /// </summary>
    public void SetScale(int _scale)
    {
        transform.localScale = new Vector3(_scale, 1f, 1f);
    }
}
