/// <summary>
/// Once the rewarded video is watched, it closes and resumes the run; skipping closes it and shows
/// the result screen instead.
/// </summary>
public class ContinueUI : UIScale
{
    public void OnContinueButton()
    {
        ADManager.Instance.ShowRewardedVideo(() =>
        {
            Hide();
            GameManager.Instance.Continue();
        });
    }

    public void OnSkipButton()
    {
        Hide();
        GUIManager.Instance.ShowResultUI();
    }
}
