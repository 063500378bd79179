/// <summary>
/// Play button: closes the title, starts a run and shows the game screen.
/// </summary>
public class MainTitleUI : UIScale
{
    public void OnPlayButton()
    {
        Hide();
        GameManager.Instance.Init();
        GUIManager.Instance.ActiveGameUI(true);
    }
}
