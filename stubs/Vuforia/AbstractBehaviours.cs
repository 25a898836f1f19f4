// Stand-in for the AR SDK's behaviour bases that the app's Vuforia scripts extend. Only the AR
// camera's base acts: it starts the camera and the object tracker at Start, stops and restarts them
// around an application pause, and releases them when the AR camera goes away.
using UnityEngine;

namespace Vuforia
{
    public abstract class QCARAbstractBehaviour : MonoBehaviour
    {
        private bool mCameraWasStarted;
        private bool mTrackerWasActive;

        /// <summary>
        /// The SDK keeps this player for its platform set-up; this stub only logs the player's type
        /// name and keeps nothing.
        /// </summary>
        public void SetUnityPlayerImplementation(IUnityPlayer unityPlayer)
        {
            Debug.Log("Unity player " + unityPlayer.GetType().Name);
        }

        private void Start()
        {
            CameraDevice.Instance.Start();
            TrackerManager.Instance.GetTracker<ObjectTracker>().Start();
        }

        private void OnApplicationPause(bool pause)
        {
            ObjectTracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
            if (pause)
            {
                mCameraWasStarted = CameraDevice.Instance.IsStarted;
                mTrackerWasActive = tracker.IsActive;
                if (mTrackerWasActive)
                {
                    tracker.Stop();
                }
                if (mCameraWasStarted)
                {
                    CameraDevice.Instance.Stop();
                }
            }
            else
            {
                if (mCameraWasStarted)
                {
                    CameraDevice.Instance.Start();
                }
                if (mTrackerWasActive)
                {
                    tracker.Start();
                }
            }
        }

        private void OnDestroy()
        {
            CameraDevice.Instance.Release();
            TrackerManager.Reset();
        }
    }

    /// <summary>
    /// The SDK's versions of this and the following bases carry each behaviour's tracking or
    /// rendering logic; here they are empty, so scripts extending them get only MonoBehaviour.
    /// </summary>
    public abstract class KeepAliveAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class MarkerAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class MaskOutAbstractBehaviour : MonoBehaviour
    {
        public Material maskMaterial;
    }

    public abstract class MultiTargetAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class ObjectTargetAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class PropAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class ReconstructionAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class ReconstructionFromTargetAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class SmartTerrainTrackerAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class SurfaceAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class TextRecoAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class TurnOffAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class UserDefinedTargetBuildingAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class VideoBackgroundAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class VideoTextureRendererAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class WebCamAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class WordAbstractBehaviour : MonoBehaviour
    {
    }
}
