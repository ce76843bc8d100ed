/*
 * Runs the interior tutorial overlay, where the user picks gyro or touch control. Each choice
 * button first notifies IntGuiController and then dismisses the overlay; ViewStateMain presents it
 * and ViewStateNone dismisses it. Present fades the background to 0.75 and, after a delay, fades
 * and scales the content to full size. Dismiss reverses this, and the completion callbacks are
 * timed to the end of the last tween.
 */
using UnityEngine;

public class IntGuiTutorialViewController : GuiViewController
{   // fields
    public const int ViewStateNone = 0;
    public const int ViewStateMain = 1;
    public UIPanel ContentPanel;
    public ApacheComponent ContentPanelComponent;
    public UISprite BackgroundSprite;
    public GuiButton GyroControlButton;
    public GuiButton TouchControlButton;


    // properties
    protected override bool IsShownByDefault => false;


    // event handling
    protected void OnEnable()
    {
        GyroControlButton.Clicked += GyroControlButton_Clicked;
        TouchControlButton.Clicked += TouchControlButton_Clicked;
    }


    protected void OnDisable()
    {
        GyroControlButton.Clicked -= GyroControlButton_Clicked;
        TouchControlButton.Clicked -= TouchControlButton_Clicked;
    }


    private void GyroControlButton_Clicked()
    {
        // The controller is told the choice before dismissal starts, so listeners act while the
        // overlay is still up.
        IntGuiController.Instance.InvokeTutorialGyroButtonClicked();
        SetViewState(ViewStateNone);
    }


    private void TouchControlButton_Clicked()
    {
        IntGuiController.Instance.InvokeTutorialTouchButtonClicked();
        SetViewState(ViewStateNone);
    }


    // methods
    protected override void HandleViewState()
    {
        switch (viewState)
        {
            case ViewStateNone:
                Dismiss();                                              // dismiss view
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
        BackgroundSprite.alpha = 0.75f;
    }


    protected override void ConfigForHidden()
    {
        // Hidden content is enlarged to 1.35, so a present from this configuration settles it down
        // to full size.
        ContentPanel.alpha = 0;
        ContentPanelComponent.transform.localScale = new Vector3(1.35f, 1.35f, 1);
        BackgroundSprite.alpha = 0;
    }


    protected override void DoPresent()
    {
        LeanTween.value(gameObject, SetBackgroundSpriteAlpha, BackgroundSprite.alpha, 0.75f, 0.45f, new object[] { "ease", LeanTweenType.easeInCubic });
        LeanTween.value(gameObject, SetContentPanelAlpha, ContentPanel.alpha, 1, 0.35f, new object[] { "delay", 0.4f, "ease", LeanTweenType.easeOutQuart });
        LeanTween.scale(ContentPanelComponent.gameObject, Vector3.one, 0.35f, new object[] { "delay", 0.4f, "ease", LeanTweenType.easeOutQuart });
        // 0.75 s is when the delayed content tweens end (0.4 s delay plus 0.35 s), which is later
        // than the 0.45 s background fade.
        InvokeAction(0.75f, OnPresentComplete);
    }


    protected override void DoDismiss()
    {
        LeanTween.value(gameObject, SetContentPanelAlpha, ContentPanel.alpha, 0, 0.35f, new object[] { "ease", LeanTweenType.easeInQuad });
        LeanTween.scale(ContentPanelComponent.gameObject, new Vector3(0.5f, 0.5f, 1), 0.35f, new object[] { "ease", LeanTweenType.easeInQuad });
        LeanTween.value(gameObject, SetBackgroundSpriteAlpha, BackgroundSprite.alpha, 0, 0.55f, new object[] { "delay", 0.25f, "ease", LeanTweenType.easeInCubic });
        // 0.8 s matches the end of the background fade, which starts at 0.25 s and lasts 0.55 s.
        InvokeAction(0.8f, OnDismissComplete);
    }


    protected override void CancelTransitions()
    {
        // Both tween targets and any coroutines are stopped so that a new transition does not
        // overlap a running one.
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
