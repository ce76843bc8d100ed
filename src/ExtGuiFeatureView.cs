/// <summary>
/// Fades its Image in and out by tweening alpha through SetImageAlpha, starting from the current
/// alpha so an interrupted fade carries on from where it stopped. Presenting waits 0.1s before a
/// 0.5s fade, so completion is scheduled at 0.6s; dismissing fades over 0.5s.
/// </summary>
public class ExtGuiFeatureView : GuiView {
    public UITexture Image;



    protected override void ConfigForShown() {
        Image.alpha = 1f;
    }

    protected override void ConfigForHidden() {
        Image.alpha = 0f;
    }

    protected override void DoPresent() {
        LeanTween.value(gameObject, SetImageAlpha, Image.alpha, 1f, 0.5f, new object[] { "delay", 0.1f, "ease", LeanTweenType.easeOutQuad });
        InvokeAction(0.6f, OnPresentComplete);
    }

    protected override void DoDismiss() {
        LeanTween.value(gameObject, SetImageAlpha, Image.alpha, 0f, 0.5f, new object[] { "ease", LeanTweenType.easeOutQuart });
        InvokeAction(0.5f, OnDismissComplete);
    }

    protected override void CancelTransitions() {
        LeanTween.cancel(gameObject);

        StopAllCoroutines();
    }



    private void SetImageAlpha(float value) {
        Image.alpha = value;
    }
}
