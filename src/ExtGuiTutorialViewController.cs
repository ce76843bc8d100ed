/*
 * Runs the exterior tutorial overlay, which has two states. ViewStateMain presents it, and
 * ViewStateNone dismisses it and raises TutorialViewDismissed as the dismissal starts. Its buttons
 * either forward straight to ExtGuiController, close the overlay, or close it and then request the
 * interior. Present and dismiss tween the background and content panel, then call the completion
 * callbacks at the time the last tween ends.
 */
using UnityEngine;

public class ExtGuiTutorialViewController : GuiViewController
{   // fields
    public const int ViewStateNone = 0;
    public const int ViewStateMain = 1;
    public UIPanel ContentPanel;
    public ApacheComponent ContentPanelComponent;
    public UISprite BackgroundSprite;
    public GuiButton GetTargetButton;
    public GuiButton StartTourButton;
    public GuiButton GoToInteriorButton;


    // properties
    protected override bool IsShownByDefault => false;


    // event handling
    protected void OnEnable()
    {
        // Subscribes the controller's method directly, so ExtGuiController.Instance must already
        // exist when this view is enabled. Removal still works because a new delegate for the same
        // target and method compares equal.
        GetTargetButton.Clicked += ExtGuiController.Instance.InvokeTargetUrlButtonClicked;
        StartTourButton.Clicked += StartTourButton_Clicked;
        GoToInteriorButton.Clicked += GoToInteriorButton_Clicked;
    }


    protected void OnDisable()
    {
        GetTargetButton.Clicked -= ExtGuiController.Instance.InvokeTargetUrlButtonClicked;
        StartTourButton.Clicked -= StartTourButton_Clicked;
        GoToInteriorButton.Clicked -= GoToInteriorButton_Clicked;
    }


    private void StartTourButton_Clicked()
    {
        SetViewState(ViewStateNone);
    }


    private void GoToInteriorButton_Clicked()
    {
        SetViewState(ViewStateNone);
        ExtGuiController.Instance.InvokeInteriorButtonClicked();
    }


    // methods
    protected override void HandleViewState()
    {
        switch (viewState)
        {
            case ViewStateNone:
                Dismiss();                                              // dismiss view
                // Raised as soon as dismissal begins, not after the tweens finish.
                ExtGuiController.Instance.InvokeTutorialViewDismissed();
                break;
            case ViewStateMain:
                Present();                                              // present view
                break;
        }
    }


    protected override void ConfigForShown()
    {
        ContentPanel.alpha = 1;
        ContentPanelComponent.transform.localScale = Vector3.one;
        // The shown background alpha of 0.75 matches the DoPresent target, so a completed present
        // and a direct shown configuration look alike.
        BackgroundSprite.alpha = 0.75f;
    }


    protected override void ConfigForHidden()
    {
        ContentPanel.alpha = 0;
        ContentPanelComponent.transform.localScale = new Vector3(1.35f, 1.35f, 1);
        BackgroundSprite.alpha = 0;
    }


    protected override void DoPresent()
    {
        LeanTween.value(gameObject, SetBackgroundSpriteAlpha, BackgroundSprite.alpha, 0.75f, 0.45f, new object[] { "ease", LeanTweenType.easeInCubic });
        // Content waits 0.4 s and then runs 0.35 s, ending at 0.75 s, which is when
        // OnPresentComplete is scheduled; the background alone runs 0.45 s.
        LeanTween.value(gameObject, SetContentPanelAlpha, ContentPanel.alpha, 1, 0.35f, new object[] { "delay", 0.4f, "ease", LeanTweenType.easeOutQuart });
        LeanTween.scale(ContentPanelComponent.gameObject, Vector3.one, 0.35f, new object[] { "delay", 0.4f, "ease", LeanTweenType.easeOutQuart });
        InvokeAction(0.75f, OnPresentComplete);
    }


    protected override void DoDismiss()
    {
        LeanTween.value(gameObject, SetContentPanelAlpha, ContentPanel.alpha, 0, 0.35f, new object[] { "ease", LeanTweenType.easeInQuad });
        LeanTween.scale(ContentPanelComponent.gameObject, new Vector3(0.5f, 0.5f, 1), 0.35f, new object[] { "ease", LeanTweenType.easeInQuad });
        // The background fade starts at 0.25 s and lasts 0.55 s, so the 0.8 s dismiss completion
        // matches its end.
        LeanTween.value(gameObject, SetBackgroundSpriteAlpha, BackgroundSprite.alpha, 0, 0.55f, new object[] { "delay", 0.25f, "ease", LeanTweenType.easeInCubic });
        InvokeAction(0.8f, OnDismissComplete);
    }


    protected override void CancelTransitions()
    {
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
}
