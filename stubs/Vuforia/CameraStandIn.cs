// Stand-in for the phone's camera image: the player's `found` and `lost` commands come here. A target
// is seen (TRACKED) or lost (NOT_FOUND) only while the camera has started and the object tracker runs,
// and only when the target is enabled, its object active, and it belongs to an active data set (a
// scene target that no data set names counts as active while the tracker runs). Otherwise the reason
// is printed and nothing reaches the handlers.
using UnityEngine;

namespace Vuforia
{
    public static class CameraStandIn
    {
        public static bool Found(string targetName)
        {
            return Show(targetName, TrackableBehaviour.Status.TRACKED);
        }

        public static bool Lost(string targetName)
        {
            return Show(targetName, TrackableBehaviour.Status.NOT_FOUND);
        }

        private static bool Show(string targetName, TrackableBehaviour.Status status)
        {
            if (!CameraDevice.Instance.IsStarted)
            {
                Debug.Log("Camera not started: " + targetName + " not seen");
                return false;
            }
            ObjectTracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
            if (!tracker.IsActive)
            {
                Debug.Log("Object tracker not running: " + targetName + " not seen");
                return false;
            }
            string reason = "no target " + targetName;
            foreach (TrackableBehaviour behaviour in TrackerManager.Instance.GetStateManager().AllTargets())
            {
                if (behaviour.TrackableName != targetName)
                {
                    continue;
                }
                if (!behaviour.gameObject.activeInHierarchy)
                {
                    reason = "target " + targetName + " inactive";
                }
                else if (!behaviour.enabled)
                {
                    reason = "target " + targetName + " disabled";
                }
                else if (behaviour.Trackable != null && !behaviour.Trackable.DataSet.IsActive)
                {
                    reason = "target " + targetName + " not in an active data set";
                }
                else if (behaviour.CurrentStatus == status)
                {
                    reason = "target " + targetName + " already " + status;
                }
                else
                {
                    behaviour.OnTrackerUpdate(status);
                    return true;
                }
            }
            Debug.Log("Camera: " + reason);
            return false;
        }
    }
}
