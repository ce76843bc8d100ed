using Vuforia;

/// <summary>
/// Turns the AR target's tracker statuses into TrackingGained and TrackingLost. A found, tracked or
/// extended-tracked status gains tracking once; any other status loses it.
/// </summary>
public class ArController : ApacheComponent, ITrackableEventHandler
{
    public delegate void TrackingEventHandler();

    public static event TrackingEventHandler TrackingGained;
    public static event TrackingEventHandler TrackingLost;

    public static bool IsTracking { get; private set; }

    protected void Awake()
    {
        GetComponent<TrackableBehaviour>().RegisterTrackableEventHandler(this);
    }

    public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
    {
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            if (!IsTracking)
            {
                IsTracking = true;
                TrackingGained?.Invoke();
            }
        }
        else
        {
            ForceTrackingLost();
        }
    }

    public static void ForceTrackingLost()
    {
        if (IsTracking)
        {
            IsTracking = false;
            TrackingLost?.Invoke();
        }
    }
}
