/// <summary>
/// Switches which of the Labels views is visible. Start shows the first one, and
/// SetLabelActiveByIndex shows a single index and hides every other; an index outside the array
/// hides them all.
/// </summary>
public class ExtGuiArColourLabelsView : GuiView {
    public GuiView[] Labels;
    
    
    
    protected void Start() {
        Labels[0].Show();
    }



    public void SetLabelActiveByIndex(int index) {
        for (int i = 0; i < Labels.Length; i++) {
            // is enabled
            if (i == index) {
                Labels[i].Show();
            }
            // is disabled
            else {
                Labels[i].Hide();
            }
        }
    }
}
