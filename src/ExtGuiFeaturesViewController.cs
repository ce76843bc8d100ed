/*
 * Drives the modal features overlay, which cycles through five feature subviews chosen by the
 * integer view state. ViewStateNone dismisses the overlay and its current subview and raises
 * FeatureViewDismissed; any other state presents the overlay plus that subview. Next and Previous
 * swap subviews in place by writing viewState and previousViewState directly, so the overlay
 * itself is not presented again. Button handlers are attached in OnEnable and removed in
 * OnDisable, and the shown, hidden and tween methods keep the background and content panel in
 * step.
 */
using UnityEngine;

public class ExtGuiFeaturesViewController : GuiViewController
{   // fields
    public const int ViewStateNone = 0;
    public const int ViewStateRobustYetLightweight = 1;
    public const int ViewStateHighClassInside = 2;
    public const int ViewStateGenuineIntuitiveUse = 3;
    public const int ViewStateTheIntelligentCar = 4;
    public const int ViewStatePowerfulEfficiency = 5;
    public UIPanel ContentPanel;
    public ApacheComponent ContentPanelComponent;
    public UISprite BackgroundSprite;
    public ExtGuiFeatureView RobustYetLightweightView;
    public ExtGuiFeatureView HighClassInsideView;
    public ExtGuiFeatureView GenuineIntuitiveUseView;
    public ExtGuiFeatureView TheIntelligentCarView;
    public ExtGuiFeatureView PowerfulEfficiencyView;
    public GuiButton CloseButton;
    public GuiButton NextButton;
    public GuiButton PreviousButton;
    public GuiButton FeatureInteriorButton;


    // properties
    protected override bool IsShownByDefault => false;


    // event handling
    protected void OnEnable()
    {
        // Subscriptions are paired with OnDisable so a disabled view does not react to button
        // clicks.
        CloseButton.Clicked += CloseButton_Clicked;
        NextButton.Clicked += ShowNextFeature;
        PreviousButton.Clicked += ShowPreviousFeature;
        FeatureInteriorButton.Clicked += FeatureInteriorButton_Clicked;
    }


    protected void OnDisable()
    {
        CloseButton.Clicked -= CloseButton_Clicked;
        NextButton.Clicked -= ShowNextFeature;
        PreviousButton.Clicked -= ShowPreviousFeature;
        FeatureInteriorButton.Clicked -= FeatureInteriorButton_Clicked;
    }


    private void CloseButton_Clicked()
    {
        ViewState = ViewStateNone;
    }


    private void FeatureInteriorButton_Clicked()
    {
        // Closes the overlay before raising the interior event, so listeners see it already
        // dismissing.
        SetViewState(ViewStateNone);
        ExtGuiController.Instance.InvokeInteriorButtonClicked();
    }


    // methods
    public void ShowLastFeature()
    {
        // Reopens the feature recorded in previousViewState, falling back to the first feature
        // when that is ViewStateNone.
        SetViewState((previousViewState == ViewStateNone) ? ViewStateRobustYetLightweight : previousViewState);
    }


    protected override void HandleViewState()
    {
        if (viewState == ViewStateNone)
        {   // dismiss view
            Dismiss();
            // The subview to dismiss is looked up from previousViewState, because viewState is
            // already ViewStateNone in this branch.
            DismissFeatureView();
            ExtGuiController.Instance.InvokeFeatureViewDismissed();
        }
        else
        {   // present view
            Present();
            PresentFeatureView();
        }
    }


    protected override void ConfigForShown()
    {
        // Shown state: opaque content at full scale over a half-transparent background.
        ContentPanel.alpha = 1;
        ContentPanelComponent.transform.localScale = Vector3.one;
        BackgroundSprite.alpha = 0.5f;
    }


    protected override void ConfigForHidden()
    {
        ContentPanel.alpha = 0;
        // Content is enlarged here, so a present that starts from this configuration shrinks it
        // from 1.35 to full size while it fades in.
        ContentPanelComponent.transform.localScale = new Vector3(1.35f, 1.35f, 1);
        BackgroundSprite.alpha = 0;
    }


    protected override void DoPresent()
    {
        // The background tween is the longest at 0.45 s, so OnPresentComplete is scheduled at the
        // same 0.45 s.
        LeanTween.value(gameObject, SetBackgroundSpriteAlpha, BackgroundSprite.alpha, 0.5f, 0.45f, new object[] { "ease", LeanTweenType.easeOutCubic });
        LeanTween.value(gameObject, SetContentPanelAlpha, ContentPanel.alpha, 1, 0.35f, new object[] { "ease", LeanTweenType.easeOutQuart });
        LeanTween.scale(ContentPanelComponent.gameObject, Vector3.one, 0.35f, new object[] { "ease", LeanTweenType.easeOutQuart });
        InvokeAction(0.45f, OnPresentComplete);
    }


    protected override void DoDismiss()
    {
        LeanTween.value(gameObject, SetContentPanelAlpha, ContentPanel.alpha, 0, 0.35f, new object[] { "ease", LeanTweenType.easeInQuad });
        LeanTween.scale(ContentPanelComponent.gameObject, new Vector3(0.5f, 0.5f, 1), 0.35f, new object[] { "ease", LeanTweenType.easeInQuad });
        // The background fade starts after 0.1 s and lasts 0.55 s, ending at 0.65 s, which is when
        // OnDismissComplete is scheduled.
        LeanTween.value(gameObject, SetBackgroundSpriteAlpha, BackgroundSprite.alpha, 0, 0.55f, new object[] { "delay", 0.1f, "ease", LeanTweenType.easeInCubic });
        InvokeAction(0.65f, OnDismissComplete);
    }


    protected override void CancelTransitions()
    {
        // Value tweens run on this object and the scale tween on the content object, so both must
        // be cancelled to stop a transition midway.
        LeanTween.cancel(gameObject);
        LeanTween.cancel(ContentPanelComponent.gameObject);
        StopAllCoroutines();
    }


    private void SetBackgroundSpriteAlpha(float value)
    {
        BackgroundSprite.alpha = value;
    }


    private void SetContentPanelAlpha(float value)
    {
        ContentPanel.alpha = value;
    }

    /// <summary>
    /// Maps a feature state to its subview; ViewStateNone or any other value yields null, so
    /// callers must pass one of the five feature states.
    /// </summary>
    private ExtGuiFeatureView ViewByViewState(int aViewState)
    {
        switch (aViewState)
        {
            case ViewStateRobustYetLightweight:
                return RobustYetLightweightView;
            case ViewStateHighClassInside:
                return HighClassInsideView;
            case ViewStateGenuineIntuitiveUse:
                return GenuineIntuitiveUseView;
            case ViewStateTheIntelligentCar:
                return TheIntelligentCarView;
            case ViewStatePowerfulEfficiency:
                return PowerfulEfficiencyView;
            default:
                return null;
        }
    }

    private void PresentFeatureView()
    {
        ViewByViewState(viewState).Present();
    }

    private void DismissFeatureView()
    {
        ViewByViewState(previousViewState).Dismiss();
    }

    private void ShowNextFeature()
    {
        // Hides the current subview and records its state as previous before advancing.
        ViewByViewState(viewState).Hide();
        previousViewState = viewState;

        // Advances cyclically: 1 to 2, 2 to 3, 3 to 4, 4 to 5, and 5 wraps back to 1.
        switch (viewState)
        {
            case ViewStateRobustYetLightweight:
                viewState = ViewStateHighClassInside;
                HighClassInsideView.Show();
                break;
            case ViewStateHighClassInside:
                viewState = ViewStateGenuineIntuitiveUse;
                GenuineIntuitiveUseView.Show();
                break;
            case ViewStateGenuineIntuitiveUse:
                viewState = ViewStateTheIntelligentCar;
                TheIntelligentCarView.Show();
                break;
            case ViewStateTheIntelligentCar:
                viewState = ViewStatePowerfulEfficiency;
                PowerfulEfficiencyView.Show();
                break;
            case ViewStatePowerfulEfficiency:
                viewState = ViewStateRobustYetLightweight;
                RobustYetLightweightView.Show();
                break;

        }
    }


    private void ShowPreviousFeature()
    {
        ViewByViewState(viewState).Hide();
        previousViewState = viewState;

        // Reverse cycle: from 1 it wraps to 5, and otherwise each state steps back by one, e.g. 3
        // becomes 2.
        switch (viewState)
        {
            case ViewStateRobustYetLightweight:
                viewState = ViewStatePowerfulEfficiency;
                PowerfulEfficiencyView.Show();
                break;
            case ViewStateHighClassInside:
                viewState = ViewStateRobustYetLightweight;
                RobustYetLightweightView.Show();
                break;
            case ViewStateGenuineIntuitiveUse:
                viewState = ViewStateHighClassInside;
                HighClassInsideView.Show();
                break;
            case ViewStateTheIntelligentCar:
                viewState = ViewStateGenuineIntuitiveUse;
                GenuineIntuitiveUseView.Show();
                break;
            case ViewStatePowerfulEfficiency:
                viewState = ViewStateTheIntelligentCar;
                TheIntelligentCarView.Show();
                break;
        }
    }
}
