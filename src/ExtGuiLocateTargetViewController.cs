/*
 * Animates a target indicator made of several sprites, which fades and scales, together with an
 * instructions panel that slides vertically. The view starts hidden, presents in the main state
 * and dismisses in the none state. All indicator sprites share one alpha, so the first sprite's
 * alpha stands for the whole set. Tweens run on three separate game objects, which is why
 * CancelTransitions cancels each of them.
 */
using UnityEngine;

public class ExtGuiLocateTargetViewController : GuiViewController {
    public const int ViewStateNone = 0;
    public const int ViewStateMain = 1;

    public ApacheComponent Indicator;
    public UISprite[] IndicatorSprites;
    public Color IndicatorSpriteColourPresent;
    public Color IndicatorSpriteColourDismiss;

    public ApacheComponent TargetInstructions;
    public float TargetInstructionsHiddenY;

    public GuiButton TargetUrlButton;

    /// <summary>
    /// The shown position is wherever the instructions sit in the scene layout at Awake; the hidden
    /// position replaces only Y.
    /// </summary>
    private Vector3 targetInstructionsShownPosition;
    private Vector3 targetInstructionsHiddenPosition;



    protected override bool IsShownByDefault {
        get { return false; }
    }

    protected override void Awake() {
        targetInstructionsShownPosition = TargetInstructions.transform.localPosition;
        targetInstructionsHiddenPosition = new Vector3(TargetInstructions.transform.localPosition.x, TargetInstructionsHiddenY, TargetInstructions.transform.localPosition.z);

        base.Awake();
    }

    protected void OnEnable() {
        TargetUrlButton.Clicked += ExtGuiController.Instance.InvokeTargetUrlButtonClicked;
    }

    protected void OnDisable() {
        TargetUrlButton.Clicked -= ExtGuiController.Instance.InvokeTargetUrlButtonClicked;
    }



    protected override void HandleViewState() {
        switch (viewState) {
            case ViewStateNone:
                Dismiss();
                break;
            case ViewStateMain:
                Present();
                break;
            default:
                break;
        }
    }

    protected override void ConfigForShown() {
        SetIndicatorSpritesAlpha(1f);
        Indicator.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Resets the starting pose for a present: invisible, scaled to 1.35 so presenting shrinks it
    /// to 1, instructions lowered, and colour changed from the dismiss tint back to the present
    /// colour.
    /// </summary>
    protected override void ConfigForHidden() {
        SetIndicatorSpritesAlpha(0f);
        Indicator.transform.localScale = new Vector3(1.35f, 1.35f, 1f);

        TargetInstructions.transform.localPosition = targetInstructionsHiddenPosition;

        foreach (UISprite sprite in IndicatorSprites) {
            sprite.color = IndicatorSpriteColourPresent;
        }
    }

    protected override void DoPresent() {
        // The instructions slide in at once on the first presentation and after 1.6s on later
        // ones; the completion callback still fires at 0.5s, timed to the indicator tweens.
        var delay = isInitialPresentation ? 0f : 1.6f;

        LeanTween.value(gameObject, SetIndicatorSpritesAlpha, IndicatorSprites[0].alpha, 1f, 0.4f, new object[] { "ease", LeanTweenType.easeOutQuart });
        LeanTween.scale(Indicator.gameObject, Vector3.one, 0.4f, new object[] { "ease", LeanTweenType.easeOutQuart });
        LeanTween.moveLocalY(TargetInstructions.gameObject, targetInstructionsShownPosition.y, 0.5f, new object[] { "delay", delay, "ease", LeanTweenType.easeOutQuart });

        InvokeAction(0.5f, OnPresentComplete);
    }

    protected override void DoDismiss() {
        // edge case - we may not have been presented yet
        if (IndicatorSprites[0].alpha == 0f) {
            OnDismissComplete();
        } else {
            foreach (UISprite sprite in IndicatorSprites) {
                sprite.color = IndicatorSpriteColourDismiss;
            }

            LeanTween.value(gameObject, SetIndicatorSpritesAlpha, IndicatorSprites[0].alpha, 0.1f, 0.4f, new object[] { "ease", LeanTweenType.easeInQuad });
            LeanTween.scale(Indicator.gameObject, new Vector3(0.5f, 0.5f, 1f), 0.4f, new object[] { "ease", LeanTweenType.easeInQuad });
            LeanTween.moveLocalY(TargetInstructions.gameObject, TargetInstructionsHiddenY, 0.5f, new object[] { "ease", LeanTweenType.easeOutQuart });

            InvokeAction(0.5f, OnDismissComplete);
        }
    }

    protected override void CancelTransitions() {
        LeanTween.cancel(gameObject);
        LeanTween.cancel(Indicator.gameObject);
        LeanTween.cancel(TargetInstructions.gameObject);

        StopAllCoroutines();
    }



    /// <summary>
    /// Writes one alpha to every sprite, which keeps the set in step for the reads of
    /// IndicatorSprites[0].alpha.
    /// </summary>
    private void SetIndicatorSpritesAlpha(float value) {
        foreach (UISprite sprite in IndicatorSprites) {
            sprite.alpha = value;
        }
    }
}
