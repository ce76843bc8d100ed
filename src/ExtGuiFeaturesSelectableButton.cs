/// <summary>
/// Selectable button whose label reads on or off to match its state; the text is rewritten only
/// when SetSelected actually changes the state.
/// </summary>
public class ExtGuiFeaturesSelectableButton : AppGuiSelectableButton {
    private const string NormalLabelText = "Features: Off";
    private const string SelectedLabelText = "Features: On";



    public override void SetSelected(bool shouldSelect) {
        if (IsSelected == shouldSelect) {
            return;
        }

        base.SetSelected(shouldSelect);

        if (UiLabel != null) {
            UiLabel.text = IsSelected ? SelectedLabelText : NormalLabelText;
        }
    }
}
