// Stand-in for the Vuforia AR tracker: not Vuforia itself, only the members that src/ calls and
// SetStatus, through which the host reports what the camera sees of a marker.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NO_POSE, DETECTED, TRACKED }

        public string TrackableName;
        public Status CurrentStatus { get; private set; }
        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler) => handlers.Add(handler);
        public bool UnregisterTrackableEventHandler(ITrackableEventHandler handler) => handlers.Remove(handler);

        /// <summary>The camera sees the marker in a new status; every handler is told.</summary>
        public void SetStatus(Status status)
        {
            var previous = CurrentStatus;
            CurrentStatus = status;
            foreach (var handler in handlers.ToArray()) handler.OnTrackableStateChanged(previous, status);
        }
    }
}
