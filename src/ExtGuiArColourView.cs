/*
 * Slides the colour picker panel vertically in and out, and makes its colour buttons act as a
 * single-choice group. When a colour button becomes selected, the other buttons are deselected,
 * the matching label is shown and the button's array index is passed to ExtGuiController. A
 * separate toggle switches between two colour-set views. Handlers are added in OnEnable and
 * removed in OnDisable, so they are attached only while the component is enabled.
 */
using UnityEngine;

public class ExtGuiArColourView : GuiView {
    public GuiButton CloseButton;

    public ExtGuiColourSelectableButton[] ColourButtons;
    public GuiSelectableButton ColourTypesButton;
    
    public ExtGuiArColourTypeView Colours1View;
    public ExtGuiArColourTypeView Colours2View;

    public ExtGuiArColourLabelsView ColourLabelsView;
    
    public float ShownY;
    public float HiddenY;

    /// <summary>
    /// Cached in Awake from the current local X, ShownY/HiddenY and the base ShownZ/HiddenZ;
    /// ConfigForShown and ConfigForHidden snap to them without animation.
    /// </summary>
    private Vector3 shownPosition;
    private Vector3 hiddenPosition;



    protected override void Awake() {
        shownPosition = new Vector3(transform.localPosition.x, ShownY, ShownZ);
        hiddenPosition = new Vector3(transform.localPosition.x, HiddenY, HiddenZ);

        base.Awake();
    }

    protected void OnEnable() {
        foreach (ExtGuiColourSelectableButton button in ColourButtons) {
            button.ColourSelectedChanged += ColourButton_ColourSelectedChanged;
        }
        
        ColourTypesButton.SelectedChanged += ColourTypesButton_SelectedChanged;
    }

    protected void Start() {
        Colours1View.Show();
        ColourLabelsView.Show();
    }

    protected void OnDisable() {
        foreach (ExtGuiColourSelectableButton button in ColourButtons) {
            button.ColourSelectedChanged -= ColourButton_ColourSelectedChanged;
        }
        
        ColourTypesButton.SelectedChanged -= ColourTypesButton_SelectedChanged;
    }



    /// <summary>
    /// Only a change to selected is acted on. Example: with three buttons, selecting the second
    /// gives index 1, so labels 0 and 2 are hidden, label 1 is shown and 1 is sent to the
    /// controller.
    /// </summary>
    private void ColourButton_ColourSelectedChanged(object sender, ExtGuiColourSelectableButton.ColourSelectedChangedEventArgs e) {
        if (e.IsSelected) {
            DeselectColourButtonsExceptColourButton(e.Button);
            
            // Is -1 if the sender is not in ColourButtons, and then SetLabelActiveByIndex hides
            // every label.
            int index = IndexForColourButton(e.Button);
            ColourLabelsView.SetLabelActiveByIndex(index);
            
            ExtGuiController.Instance.InvokeColourButtonSelected(index);
        }
    }

    /// <summary>
    /// A selected toggle picks the second colour set and a deselected one returns to the first; the
    /// new view is shown before the old one is hidden.
    /// </summary>
    private void ColourTypesButton_SelectedChanged(object sender, GuiSelectableButton.SelectedChangedEventArgs e) {
        if (e.IsSelected) {
            Colours2View.Show();
            Colours1View.Hide();
        } else {
            Colours1View.Show();
            Colours2View.Hide();
        }
    }



    protected override void ConfigForShown() {
        transform.localPosition = shownPosition;
    }

    protected override void ConfigForHidden() {
        transform.localPosition = hiddenPosition;
    }

    protected override void DoPresent() {
        // The completion callback is timed to the same 0.6s as the tween.
        LeanTween.moveLocalY(gameObject, ShownY, 0.6f, new object[] { "ease", LeanTweenType.easeOutQuint });
        
        InvokeAction(0.6f, OnPresentComplete);
    }

    protected override void DoDismiss() {
        LeanTween.moveLocalY(gameObject, HiddenY, 0.6f, new object[] { "ease", LeanTweenType.easeOutQuad });
        
        InvokeAction(0.6f, OnDismissComplete);
    }

    /// <summary>
    /// Stops tweens on this object and all coroutines on this component.
    /// </summary>
    protected override void CancelTransitions() {
        LeanTween.cancel(gameObject);
        
        StopAllCoroutines();
    }

    private void DeselectColourButtonsExceptColourButton(ExtGuiColourSelectableButton exceptedColourButton) {
        foreach (ExtGuiColourSelectableButton button in ColourButtons) {
            if (button != exceptedColourButton) {
                button.SetSelected(false);
            }
        }
    }

    /// <summary>
    /// Matches by reference and returns the first matching position, or -1 when the button is
    /// absent.
    /// </summary>
    private int IndexForColourButton(ExtGuiColourSelectableButton colourButton) {
        for (int i = 0; i < ColourButtons.Length; i++) {
            if (colourButton == ColourButtons[i]) {
                return i;
            }
        }

        return -1;
    }
}
