using UnityEngine;

/// <summary>
/// The car over the AR target: its body colour, its hotspots and its default scale and rotation.
/// </summary>
public class ExtCarController : ApacheComponent
{
    /// <summary>
    /// One state per colour button, in ExtGuiArColourView.ColourButtons order across both colour
    /// groups; the first is the start colour.
    /// </summary>
    public enum ColourStates
    {
        White, Red, Black, Silver, Blue, Graphite
    }

    public ExtHotspotController HotspotController;
    public Material BodyMaterial;
    /// <summary>
    /// The body colour of each state, in ColourStates order.
    /// </summary>
    public Color[] Colours;

    private Vector3 defaultScale;
    private Quaternion defaultRotation;

    protected void Awake()
    {
        defaultScale = transform.localScale;
        defaultRotation = transform.rotation;
    }

    public void SetColour(ColourStates colourState)
    {
        BodyMaterial.color = Colours[(int)colourState];
    }

    public void ResetToDefaultScaleAndRotation()
    {
        transform.localScale = defaultScale;
        transform.rotation = defaultRotation;
    }
}
