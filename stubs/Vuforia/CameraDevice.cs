// Stand-in for the AR SDK's camera device: focus mode, torch, start and stop, each printed.
using UnityEngine;

namespace Vuforia
{
    public class CameraDevice
    {
        public enum FocusMode
        {
            FOCUS_MODE_TRIGGERAUTO,
            FOCUS_MODE_CONTINUOUSAUTO
        }

        private static readonly CameraDevice sInstance = new CameraDevice();

        public static CameraDevice Instance
        {
            get { return sInstance; }
        }

        /// <summary>True from Start until Stop.</summary>
        internal bool IsStarted { get; private set; }

        public bool Start()
        {
            IsStarted = true;
            Debug.Log("Camera start");
            return true;
        }

        /// <summary>A stopped camera sees nothing, so every enabled target is lost.</summary>
        public bool Stop()
        {
            IsStarted = false;
            Debug.Log("Camera stop");
            TrackerManager.Instance.GetStateManager().LoseAll();
            return true;
        }

        public bool SetFocusMode(FocusMode mode)
        {
            Debug.Log("Camera focus " + mode.ToString().Replace("FOCUS_MODE_", string.Empty));
            return true;
        }

        public bool SetFlashTorchMode(bool on)
        {
            Debug.Log(on ? "Torch on" : "Torch off");
            return true;
        }

        /// <summary>The AR camera went away: the camera stops without telling the targets.</summary>
        internal void Release()
        {
            if (IsStarted)
            {
                IsStarted = false;
                Debug.Log("Camera stop");
            }
        }
    }
}
