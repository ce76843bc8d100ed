/// <summary>
/// A view driven by an integer view state; subclasses react to each change in HandleViewState.
/// </summary>
public abstract class GuiViewController : GuiView
{
    protected int viewState;
    protected int previousViewState;

    public int ViewState
    {
        get { return viewState; }
        set { SetViewState(value); }
    }

    protected virtual bool IsShownByDefault
    {
        get { return true; }
    }

    protected override void Awake()
    {
        base.Awake();

        if (IsShownByDefault)
        {
            ConfigForShown();
        }
        else
        {
            ConfigForHidden();
        }
    }

    public virtual void SetViewState(int aViewState)
    {
        previousViewState = viewState;
        viewState = aViewState;
        HandleViewState();
    }

    protected abstract void HandleViewState();
}
