/*
 * Pause panel built on UIScale. Show darkens the background, and once showing completes it freezes
 * time and pauses sound. Hide reverses both before calling base.Hide. The home button queues a
 * switch to the main title and then hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseUI : UIScale
{
    [SerializeField]
    private GameObject soundOnImageObject;

    [SerializeField]
    private GameObject soundOffImageObject;


    public void OnHowToButton()
    {
        SoundManager.Instance.Play("btnclick_UI_Click_Subtle_mono");

        GUIManager.Instance.ShowHowTo();
    }

    public void OnSoundButton(bool _isOn)
    {
        SoundManager.Instance.Play("btnclick_UI_Click_Subtle_mono");

        // The toggle value is inverted before it is stored. The icons then follow the manager's
        // resulting state, and the choice is saved.
        SoundManager.Instance.SetSoundOnOff(!_isOn);

        soundOnImageObject.SetActive(SoundManager.Instance.IsSoundOnOff);
        soundOffImageObject.SetActive(!SoundManager.Instance.IsSoundOnOff);

        UserDataManager.Instance.SaveData();
    }

    public void OnResumeButton()
    {
        SoundManager.Instance.Play("UI_Animate_Noise_Glide_Disappear_stereo");

        GUIManager.Instance.HidePause();
    }

    public void OnHomeButton()
    {
        SoundManager.Instance.Play("UI_Animate_Noise_Glide_Disappear_stereo");

        SetCompleteEvent(()=>
        {
            GUIManager.Instance.ShowMainTitle();
        });

        Hide();
    }

    public void OnCreditButton()
    {
        SoundManager.Instance.Play("btnclick_UI_Click_Subtle_mono");
    }

    public override void Show()
    {
        soundOnImageObject.SetActive(SoundManager.Instance.IsSoundOnOff);
        soundOffImageObject.SetActive(!SoundManager.Instance.IsSoundOnOff);

        GUIManager.Instance.SetBlackPanel(true);

        // The callback sets the completion event to null after running, so later transitions do
        // not pause again.
        SetCompleteEvent(() =>
        {
            Time.timeScale = 0f;
            SoundManager.Instance.Pause();
            SetCompleteEvent(null);
        });

        base.Show();
    }

    public override void Hide()
    {
        GUIManager.Instance.SetBlackPanel(false);

        // Time scale and sound are restored at once, before base.Hide runs.
        Time.timeScale = 1f;
        SoundManager.Instance.Play();

        base.Hide();
    }
}
