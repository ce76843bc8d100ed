/// <summary>
/// Switches the AR GUI between no view, the main toolbar and the colour picker. Each state change
/// dismisses the view of the previous state and then presents the new one. A move from the colour
/// picker to the main view, or the reverse, delays the present by 0.1s so that the dismissal starts
/// first. Entering the none state records the state it came from, and RestoreViewStateBeforeNone
/// returns there. While IsViewStateLocked is true, SetViewState ignores requests.
/// </summary>
public class ExtGuiArViewController : GuiViewController {
    public const int ViewStateNone = 0;
    public const int ViewStateMain = 1;
    public const int ViewStateColour = 2;
    
    public ExtGuiArMainView MainView;
    public ExtGuiArColourView ColourView;
    
    /// <summary>
    /// Set only when the none state is entered; until then it keeps its default of ViewStateNone.
    /// </summary>
    private int viewStateBeforeNone;



    public override void SetViewState(int aViewState) {
        // if we're locked, ignore all state changes
        if (IsViewStateLocked) {
            return;
        }
        
        base.SetViewState(aViewState);
    }
    
    public bool IsViewStateLocked { get; set; }



    protected void OnEnable() {
        MainView.ChangeColourButton.Clicked += ChangeColourButton_Clicked;
        ColourView.CloseButton.Clicked += ColourViewCloseButton_Clicked;
    }

    protected void OnDisable() {
        MainView.ChangeColourButton.Clicked -= ChangeColourButton_Clicked;
        ColourView.CloseButton.Clicked -= ColourViewCloseButton_Clicked;
    }

    /// <summary>
    /// After 0.15s, returns to the state recorded on entering none, and falls back to the main view
    /// if that state was none as well. Example: colour picker, then none, then restore presents the
    /// colour picker again with no extra delay, since the previous state is now none.
    /// </summary>
    public void RestoreViewStateBeforeNone() {
        // delay a fraction before restoring
        InvokeAction(0.15f, () => {
            if (viewStateBeforeNone == ViewStateNone) {
                ViewState = ViewStateMain;
            }
            else {
                ViewState = viewStateBeforeNone;
            }
        });
    }



    private void ChangeColourButton_Clicked() {
        ViewState = ViewStateColour;
    }

    private void ColourViewCloseButton_Clicked() {
        ViewState = ViewStateMain;
    }



    protected override void HandleViewState() {
        DismissPreviousView();

        switch (viewState) {
            case ViewStateNone:
                viewStateBeforeNone = previousViewState;
                break;
            case ViewStateMain:
                PresentMainView();
                break;
            case ViewStateColour:
                PresentColourView();
                break;
            // An unknown state still dismisses the previous view but presents nothing.
            default:
                break;
        }
    }

    private void PresentMainView() {
        if (previousViewState == ViewStateColour) {
            InvokeAction(0.1f, MainView.Present);
        }
        else {
            MainView.Present();
        }
    }

    private void PresentColourView() {
        if (previousViewState == ViewStateMain) {
            InvokeAction(0.1f, ColourView.Present);
        }
        else {
            ColourView.Present();
        }
    }

    private void DismissPreviousView() {
        switch (previousViewState) {
            case ViewStateMain:
                MainView.Dismiss();
                break;
            case ViewStateColour:
                ColourView.Dismiss();
                break;
            default:
                break;
        }
    }
}
