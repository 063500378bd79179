/*
 * A scaling screen whose yes button quits the application.
 */
using UnityEngine;

public class ByeUI : UIScale
{
    public void OnYesButton()
    {
        Application.Quit();
    }
}
