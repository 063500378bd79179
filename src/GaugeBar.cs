/*
 * Fills its Image by a 0–1 value; 0.5 shows half the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class GaugeBar : MonoBehaviour
{
    public void SetValue(float _value)
    {
        GetComponent<Image>().fillAmount = _value;
    }
}
