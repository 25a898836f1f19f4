/*
 * Handles the AR scene's buttons. Back and the Escape key load the mymain scene, and the flash
 * button toggles the camera torch. The lock button is visible only while IsFoundVideo is true; it
 * flips the lock flag, swaps its icon and passes the new state to whichever
 * TrackableEventHandlerVideos reports IsFound. Pausing the app clears the lock flag and the icon.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public class ARSceneUI : MonoBehaviour
{
    public GameObject LockButton;
    /// <summary>
    /// Gates only BackButtonTapped; the Escape key in Update ignores it.
    /// </summary>
    private bool mGUIEnable = true;
    /// <summary>
    /// Set by HideGUI and cleared by UnhideGUI; OnGUI draws nothing either way.
    /// </summary>
    private bool mGUIHide = false;

    private bool mIsFoundVideo = false;
    private bool mLockVideo = false;

    /// <summary>
    /// The torch state last requested by the flash button; it starts off.
    /// </summary>
    private bool FlashStatus=false;

    public bool IsLockVideo
    {
        get
        {
            return mLockVideo;
        }
        set
        {
            mLockVideo = value;
            Image[] lockButtonImages = LockButton.GetComponentsInChildren<Image>();
            foreach (Image lockButtonImage in lockButtonImages)
            {
                // Only Images that are direct children of LockButton change; deeper Images, and
                // any Image on LockButton itself, keep their sprite.
                if (lockButtonImage.gameObject.transform.parent == LockButton.transform)
                {
                    if (value)
                    {
                        // The sprite is loaded by name from a Resources folder on every change.
                        lockButtonImage.sprite = Resources.Load<Sprite>("lock");
                    }
                    else
                    {
                        lockButtonImage.sprite = Resources.Load<Sprite>("unlock");
                    }
                }
            }
        }
    }

    public bool IsFoundVideo
    {
        get
        {
            return mIsFoundVideo;
        }
        set
        {
            mIsFoundVideo = value;
            LockButton.SetActive(value);
        }
    }

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.LoadLevel("mymain");
        }
	}

    public void BackButtonTapped()
    {
        if (mGUIEnable)
        {
            Application.LoadLevel("mymain");
        }
    }

    public void FlashButtonTapped()
    {
        if (!FlashStatus)
        {
            FlashStatus = true;
            CameraDevice.Instance.SetFlashTorchMode(true);
        }
        else if (FlashStatus)
        {
            FlashStatus = false;
            CameraDevice.Instance.SetFlashTorchMode(false);
        }
    }

    public void LockButtonTapped()
    {
        // Taps are ignored until a video has been found.
        if (mIsFoundVideo)
        {
            if (IsLockVideo)
            {
                IsLockVideo = false;
                TrackableEventHandlerVideos currentTEH = CurrentTrackableEventHandler();
                if (currentTEH != null)
                {
                    currentTEH.LockVideo(IsLockVideo);
                }
            }
            else
            {
                IsLockVideo = true;
                TrackableEventHandlerVideos currentTEH = CurrentTrackableEventHandler();
                if (currentTEH != null)
                {
                    currentTEH.LockVideo(IsLockVideo);
                }
            }
        }
    }

    void OnGUI()
    {
        if (mGUIHide)
            return;
    }

    void OnApplicationPause(bool pause)
    {
        // Unlock the Video when app is paused
        if (pause)
        {
            // Only the flag and the icon change here; no handler's LockVideo is called.
            IsLockVideo = false;
        }
    }

    public void EnableGUI()
    {
        mGUIEnable = true;
    }

    public void DisableGUI()
    {
        mGUIEnable = false;
    }

    public void HideGUI()
    {
        mGUIHide = true;
    }

    public void UnhideGUI()
    {
        mGUIHide = false;
    }

    /// <summary>
    /// Returns the first handler with IsFound true in the order FindObjectsOfType gives them, or
    /// null when none is found.
    /// </summary>
    TrackableEventHandlerVideos CurrentTrackableEventHandler()
    {
        TrackableEventHandlerVideos[] trackableEventHandlers = (TrackableEventHandlerVideos[])FindObjectsOfType(typeof(TrackableEventHandlerVideos));
        foreach (TrackableEventHandlerVideos trackableEventHandler in trackableEventHandlers)
        {
            if (trackableEventHandler.IsFound)
                return trackableEventHandler;
        }
        return null;
    }
}
