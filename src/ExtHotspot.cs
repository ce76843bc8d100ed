/// <summary>
/// A touchable point on the car that opens its feature.
/// </summary>
public class ExtHotspot : ApacheComponent
{
    /// <summary>
    /// Values are ExtGuiFeaturesViewController's view states.
    /// </summary>
    public enum Hotspots
    {
        RobustYetLightweight = 1, HighClassInside, GenuineIntuitiveUse, TheIntelligentCar, PowerfulEfficiency
    }

    public Hotspots Hotspot;

    protected void OnClick()
    {
        ExtHotspotController.InvokeHotspotClicked(Hotspot);
    }
}
