/// <summary>
/// The app's GUI controllers load the device's atlas.
/// </summary>
public abstract class AppGuiController : GuiControllerBase
{
    protected override bool ShouldLoadAtlas
    {
        get { return true; }
    }
}
