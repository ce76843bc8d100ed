/*
 * Drives a full-screen fade sprite from two view states. This SetViewState stores whether to
 * animate before the base call runs HandleViewState. FadedOut then presents or shows the sprite,
 * and any other state dismisses or hides it. Animated fades tween the alpha over 0.45 seconds, and
 * a delayed action of the same length completes them. CancelTransitions stops both, so a new state
 * overrides a fade in progress.
 */
using UnityEngine;

/// <summary>
/// Full-screen fade of a scene or camera. FadedOut shows the fade sprite, FadedIn hides it; it
/// starts faded in.
/// </summary>
public class AppGuiFadeViewController : GuiViewController
{
    public static class States
    {
        public const int FadedIn = 0;
        public const int FadedOut = 1;
    }

    public UISprite FadeSprite;

    private bool shouldAnimate;

    protected override bool IsShownByDefault => false;

    public void SetViewState(int aViewState, bool shouldAnimate)
    {
        this.shouldAnimate = shouldAnimate;
        SetViewState(aViewState);
    }

    protected override void HandleViewState()
    {
        if (viewState == States.FadedOut)
        {
            if (shouldAnimate) Present(); else Show();
        }
        else
        {
            if (shouldAnimate) Dismiss(); else Hide();
        }
    }

    /// <summary>
    /// Replaces the base Z placement, so only the alpha changes.
    /// </summary>
    protected override void ConfigForShown()
    {
        FadeSprite.alpha = 1;
    }

    protected override void ConfigForHidden()
    {
        FadeSprite.alpha = 0;
    }

    protected override void DoPresent()
    {
        LeanTween.value(gameObject, SetFadeSpriteAlpha, FadeSprite.alpha, 1, 0.45f, new object[] { "ease", LeanTweenType.easeOutQuad });
        InvokeAction(0.45f, OnPresentComplete);
    }

    protected override void DoDismiss()
    {
        LeanTween.value(gameObject, SetFadeSpriteAlpha, FadeSprite.alpha, 0, 0.45f, new object[] { "ease", LeanTweenType.easeInQuad });
        InvokeAction(0.45f, OnDismissComplete);
    }

    protected override void CancelTransitions()
    {
        LeanTween.cancel(gameObject);
        StopAllCoroutines();
    }

    private void SetFadeSpriteAlpha(float value)
    {
        FadeSprite.alpha = value;
    }
}
