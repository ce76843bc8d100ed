/// <summary>
/// Shows or hides the frame GUI instantly, without animation, for its two view states, and forwards
/// tutorial button clicks to ExtGuiController while enabled. Any other state value is ignored.
/// </summary>
public class ExtGuiFrameViewController : GuiViewController {
    public const int ViewStateNone = 0;
    public const int ViewStateMain = 1;

    public GuiButton TutorialButton;



    protected void OnEnable() {
        TutorialButton.Clicked += ExtGuiController.Instance.InvokeTutorialButtonClicked;
    }

    protected void OnDisable() {
        TutorialButton.Clicked -= ExtGuiController.Instance.InvokeTutorialButtonClicked;
    }



    protected override void HandleViewState() {
        switch (viewState) {
            case ViewStateNone:
                Hide();
                break;
            case ViewStateMain:
                Show();
                break;
            default:
                break;
        }
    }
}
