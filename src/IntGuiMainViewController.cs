/// <summary>
/// Shows or hides the interior main controls: ViewStateMain shows the view and ViewStateNone hides
/// it. The exterior tour and information buttons forward straight to IntGuiController methods, so
/// IntGuiController.Instance must exist whenever this view is enabled. The black, red and beige
/// colour buttons form a radio group: a selection event from one deselects the other two and
/// reports its index to the controller (black 0, red 1, beige 2), while deselection events are
/// ignored. All subscriptions are added in OnEnable and removed in OnDisable.
/// </summary>
public class IntGuiMainViewController : GuiViewController
{   // fields
    public const int ViewStateNone = 0;
    public const int ViewStateMain = 1;
    public GuiButton ExteriorTourButton;
    public IntGuiColourSelectableButton BlackButton;
    public IntGuiColourSelectableButton RedButton;
    public IntGuiColourSelectableButton BeigeButton;
    public IntGuiControlMechanismView ControlMechanismView;
    public GuiButton InformationButton;


    // event handling
    protected void OnEnable()
    {
        ExteriorTourButton.Clicked += IntGuiController.Instance.InvokeExteriorButtonClicked;
        BlackButton.ColourSelectedChanged += BlackButton_ColourSelectedChanged;
        RedButton.ColourSelectedChanged += RedButton_ColourSelectedChanged;
        BeigeButton.ColourSelectedChanged += BeigeButton_ColourSelectedChanged;
        InformationButton.Clicked += IntGuiController.Instance.InvokeInformationButtonClicked;
    }


    protected void OnDisable()
    {
        ExteriorTourButton.Clicked -= IntGuiController.Instance.InvokeExteriorButtonClicked;
        BlackButton.ColourSelectedChanged -= BlackButton_ColourSelectedChanged;
        RedButton.ColourSelectedChanged -= RedButton_ColourSelectedChanged;
        BeigeButton.ColourSelectedChanged -= BeigeButton_ColourSelectedChanged;
        InformationButton.Clicked -= IntGuiController.Instance.InvokeInformationButtonClicked;
    }


    private void BlackButton_ColourSelectedChanged(object sender, IntGuiColourSelectableButton.ColourSelectedChangedEventArgs e)
    {
        if (!e.IsSelected)
        {
            return;
        }
        RedButton.SetSelected(false);
        BeigeButton.SetSelected(false);
        IntGuiController.Instance.InvokeColourButtonClicked(0);
    }


    private void RedButton_ColourSelectedChanged(object sender, IntGuiColourSelectableButton.ColourSelectedChangedEventArgs e)
    {
        if (!e.IsSelected)
        {
            return;
        }
        BlackButton.SetSelected(false);
        BeigeButton.SetSelected(false);
        IntGuiController.Instance.InvokeColourButtonClicked(1);
    }


    private void BeigeButton_ColourSelectedChanged(object sender, IntGuiColourSelectableButton.ColourSelectedChangedEventArgs e)
    {
        if (!e.IsSelected)
        {
            return;
        }
        BlackButton.SetSelected(false);
        RedButton.SetSelected(false);
        IntGuiController.Instance.InvokeColourButtonClicked(2);
    }


    // methods
    protected override void HandleViewState()
    {
        switch (viewState)
        {
            case ViewStateNone:
                Hide();
                break;
            case ViewStateMain:
                Show();
                break;
        }
    }
}
