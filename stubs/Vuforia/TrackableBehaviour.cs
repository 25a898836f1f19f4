// Stand-in for the AR SDK's trackable side: the target behaviour with its status and event handlers,
// the handler interface, the trackable a data set holds, the image target behaviour and the bare
// pose status enum that the video handlers use.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    /// <summary>Pose status as the video handlers store it.</summary>
    public enum Status
    {
        NO_POSE,
        TRACKED
    }

    /// <summary>Told of each status change of the target it is registered with.</summary>
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    /// <summary>One target of a loaded data set.</summary>
    public class Trackable
    {
        internal Trackable(DataSet dataSet)
        {
            DataSet = dataSet;
        }

        internal DataSet DataSet { get; private set; }
    }

    /// <summary>
    /// A target in the scene: its name, the trackable it is bound to (null for a scene target that no
    /// data set names), its status and the handlers that hear of status changes.
    /// </summary>
    public abstract class TrackableBehaviour : MonoBehaviour
    {
        public enum Status
        {
            UNKNOWN,
            NOT_FOUND,
            DETECTED,
            TRACKED,
            EXTENDED_TRACKED
        }

        protected string mTrackableName = string.Empty;

        private readonly List<ITrackableEventHandler> mHandlers = new List<ITrackableEventHandler>();
        private Status mStatus = Status.UNKNOWN;

        /// <summary>The target's name; the scene (or a data set load) sets it.</summary>
        public string TrackableName
        {
            get { return mTrackableName; }
            set { mTrackableName = value; }
        }

        public Trackable Trackable { get; internal set; }

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
        {
            if (!mHandlers.Contains(handler))
            {
                mHandlers.Add(handler);
            }
        }

        public bool UnregisterTrackableEventHandler(ITrackableEventHandler handler)
        {
            return mHandlers.Remove(handler);
        }

        internal Status CurrentStatus
        {
            get { return mStatus; }
        }

        /// <summary>
        /// Takes the new status; on a change each registered handler hears previous and new status.
        /// A disabled target gets no updates and keeps its status.
        /// </summary>
        internal void OnTrackerUpdate(Status newStatus)
        {
            Status previous = mStatus;
            if (!enabled || previous == newStatus)
            {
                return;
            }
            mStatus = newStatus;
            foreach (ITrackableEventHandler handler in mHandlers.ToArray())
            {
                // The engine logs an exception that a script throws and goes on.
                try
                {
                    handler.OnTrackableStateChanged(previous, newStatus);
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    public abstract class ImageTargetAbstractBehaviour : TrackableBehaviour
    {
    }

    public class ImageTargetBehaviour : ImageTargetAbstractBehaviour
    {
    }
}
