/*
 * Writes a given string into the Text component on its object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyText : MonoBehaviour
{
    public void SetText(string _text)
    {
        GetComponent<Text>().text = _text;
    }
}
