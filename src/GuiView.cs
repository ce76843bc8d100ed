using UnityEngine;

/// <summary>
/// A view that is shown or hidden at once (Show/Hide) or through a transition (Present/Dismiss).
/// Its own configurations place the view at ShownZ or HiddenZ.
/// </summary>
public class GuiView : ApacheComponent
{
    public float ShownZ;
    public float HiddenZ = 1000;

    protected bool isInitialPresentation = true;

    /// <summary>
    /// Leaves the view as laid out.
    /// </summary>
    protected virtual void Awake()
    {
    }

    public void Show()
    {
        CancelTransitions();
        ConfigForShown();
    }

    public void Hide()
    {
        CancelTransitions();
        ConfigForHidden();
    }

    public void Present()
    {
        CancelTransitions();
        DoPresent();
        isInitialPresentation = false;
    }

    public void Dismiss()
    {
        CancelTransitions();
        DoDismiss();
    }

    protected void OnPresentComplete()
    {
        ConfigForShown();
    }

    protected void OnDismissComplete()
    {
        ConfigForHidden();
    }

    protected virtual void ConfigForShown()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, ShownZ);
    }

    protected virtual void ConfigForHidden()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, HiddenZ);
    }

    protected virtual void DoPresent()
    {
        OnPresentComplete();
    }

    protected virtual void DoDismiss()
    {
        OnDismissComplete();
    }

    protected virtual void CancelTransitions()
    {
        StopAllCoroutines();
    }
}
