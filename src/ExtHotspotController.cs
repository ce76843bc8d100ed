/// <summary>
/// Shows or hides the car's hotspots and relays their clicks.
/// </summary>
public class ExtHotspotController : ApacheComponent
{
    public delegate void HotspotClickedEventHandler(ExtHotspot.Hotspots hotspot);

    public static event HotspotClickedEventHandler HotspotClicked;

    /// <summary>
    /// Laid out hidden, as the features button starts off.
    /// </summary>
    public ExtHotspot[] Hotspots;

    public void ShowOrHideHotspots(bool shouldShow)
    {
        foreach (ExtHotspot hotspot in Hotspots)
        {
            hotspot.gameObject.SetActive(shouldShow);
        }
    }

    public static void InvokeHotspotClicked(ExtHotspot.Hotspots hotspot)
    {
        HotspotClicked?.Invoke(hotspot);
    }
}
