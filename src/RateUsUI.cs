/*
 * Rate-us prompt: yes opens a store page, and both buttons hide the prompt.
 */
using UnityEngine;

public class RateUsUI : UIAlpha
{
    public void OnYesButton()
    {
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=0000000000000000000");
		Hide ();
    }

    public void OnNoButton()
    {
		Hide ();
    }
}
