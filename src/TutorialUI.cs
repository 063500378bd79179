/// <summary>
/// A scaling tutorial screen; ShowHowTo opens it with the usual grow-in.
/// </summary>
public class TutorialUI : UIScale
{
    public void ShowHowTo()
    {
        Show();
    }
}
