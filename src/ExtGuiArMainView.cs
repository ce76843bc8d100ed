/*
 * Slides the main AR toolbar between ShownY and HiddenY and forwards two of its buttons to
 * ExtGuiController: the interior tour click directly, and the features toggle's selected state
 * through a static handler. ChangeColourButton is not wired here; ExtGuiArViewController
 * subscribes to it.
 */
using UnityEngine;

public class ExtGuiArMainView : GuiView {
    public GuiButton ChangeColourButton;
    public GuiButton InteriorTourButton;
    public GuiSelectableButton FeaturesButton;

    public float ShownY;
    public float HiddenY;

    /// <summary>
    /// Built in Awake from the current local X, the Y fields and the base ShownZ/HiddenZ, before
    /// base.Awake runs.
    /// </summary>
    private Vector3 shownPosition;
    private Vector3 hiddenPosition;



    protected override void Awake() {
        shownPosition = new Vector3(transform.localPosition.x, ShownY, ShownZ);
        hiddenPosition = new Vector3(transform.localPosition.x, HiddenY, HiddenZ);

        base.Awake();
    }

    protected void OnEnable() {
        // The controller's method is itself the handler, so OnDisable has to remove that same
        // method from ExtGuiController.Instance to detach it.
        InteriorTourButton.Clicked += ExtGuiController.Instance.InvokeInteriorButtonClicked;
        FeaturesButton.SelectedChanged += FeaturesButton_SelectedChanged;
    }

    protected void OnDisable() {
        InteriorTourButton.Clicked -= ExtGuiController.Instance.InvokeInteriorButtonClicked;
        FeaturesButton.SelectedChanged -= FeaturesButton_SelectedChanged;
    }



    private static void FeaturesButton_SelectedChanged(object sender, GuiSelectableButton.SelectedChangedEventArgs e) {
        ExtGuiController.Instance.InvokeInfoButtonSelectedChanged(e.IsSelected);
    }



    protected override void ConfigForShown() {
        transform.localPosition = shownPosition;
    }

    protected override void ConfigForHidden() {
        transform.localPosition = hiddenPosition;
    }

    /// <summary>
    /// Present and dismiss both take 0.5s, and the completion callback is timed to match.
    /// </summary>
    protected override void DoPresent() {
        LeanTween.moveLocalY(gameObject, ShownY, 0.5f, new object[] { "ease", LeanTweenType.easeOutQuart });
        
        InvokeAction(0.5f, OnPresentComplete);
    }

    protected override void DoDismiss() {
        LeanTween.moveLocalY(gameObject, HiddenY, 0.5f, new object[] { "ease", LeanTweenType.easeOutQuart });
        
        InvokeAction(0.5f, OnDismissComplete);
    }

    protected override void CancelTransitions() {
        LeanTween.cancel(gameObject);
        
        StopAllCoroutines();
    }
}
