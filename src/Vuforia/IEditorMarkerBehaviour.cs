namespace Vuforia
{
    /// <summary>
    /// Interface for MarkerBehaviours for editor.
    /// </summary>
    public interface IEditorMarkerBehaviour : IEditorTrackableBehaviour
    {
        int MarkerID { get; }

        /// <summary>
        /// The bool result tells callers whether the ID was accepted.
        /// </summary>
        bool SetMarkerID(int markerID);

        void InitializeMarker(Vuforia.Marker marker);
    }
}
