// Stand-in for the Vuforia AR tracker: a trackable whose status the player sets (its `target`
// command) and which tells its registered handlers. A tracked one that is disabled or destroyed
// reports the target lost first, as the device's tracker does when it stops. The other types are
// empty names that src/Vuforia refers to.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public interface IEditorTrackableBehaviour
    {
    }

    public class CylinderTarget
    {
    }

    public class Marker
    {
    }

    public class MultiTarget
    {
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status
        {
            NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED
        }

        private readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

        public Status CurrentStatus { get; private set; }

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler) => handlers.Add(handler);

        /// <summary>The tracker's status update.</summary>
        public void OnTrackerUpdate(Status newStatus)
        {
            Status previousStatus = CurrentStatus;
            CurrentStatus = newStatus;
            foreach (ITrackableEventHandler handler in handlers.ToArray())
            {
                handler.OnTrackableStateChanged(previousStatus, newStatus);
            }
        }

        protected void OnDisable()
        {
            if (CurrentStatus != Status.NOT_FOUND)
            {
                OnTrackerUpdate(Status.NOT_FOUND);
            }
        }
    }
}
