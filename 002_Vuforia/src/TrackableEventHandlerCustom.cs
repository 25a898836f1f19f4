/*
 * Handles Vuforia tracking callbacks for the target this component is attached to, showing or
 * hiding child renderers and colliders and driving the child VideoPlaybackBehaviour. Start
 * registers the handler and forces the lost state. The first detection after start or a pause only
 * starts the download and sets a hold flag. Update then loads the video once the download is done
 * and the target still has focus. Later detections load and play directly, resuming from the
 * position saved when Update paused and unloaded the video after a loss. While the target is
 * tracked, a touch that hits a named collider opens a phone, web, email or map URL.
 */
using System.IO;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
public class TrackableEventHandlerCustom : MonoBehaviour, ITrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES

	/// <summary>
	/// Optional; when set, it is reset just before a video that reached its end is restarted from
	/// zero in OnTrackingFound.
	/// </summary>
	public VideoInteractionManager m_VideoInteractionManager;

    private TrackableBehaviour mTrackableBehaviour;
    private VideoPlaybackBehaviour video;
    /// <summary>
    /// True until the first detection after Start or an application pause; that detection starts
    /// the download instead of loading the player.
    /// </summary>
    private bool mIsFirstFound = true;
    /// <summary>
    /// Set once a detection has been handled; gates both the touch handling and the
    /// unload-after-loss step in Update.
    /// </summary>
    private bool mHasBeenFound = false;
    /// <summary>
    /// While true, Update polls the download and loads the player when ready; cleared after a
    /// successful load or as soon as focus is gone.
    /// </summary>
    private bool mIsLoadOnHold = false;

    private bool mLostTracking = false;
    /// <summary>
    /// Set after a successful unload so Update unloads at most once per loss; OnTrackingLost clears
    /// it and restarts the loss timer.
    /// </summary>
    private bool videoFinished = false;
    private float mSecondsSinceLost = 0.0f;
    
    private float distanceToCamera = 0f;
    #endregion // PRIVATE_MEMBER_VARIABLES


    /// <summary>
    /// Static, so every handler instance shares one value and the last handler to change state
    /// wins; holds a Status value cast to int.
    /// </summary>
    public static int status = (int)Status.NO_POSE;
    public static int statusani = 0;
    public bool isTracked = false;
    
    #region UNITY_MONOBEHAVIOUR_METHODS

    /// <summary>
    /// Position saved when the video is unloaded after a loss and passed as the start position of
    /// the next Load; reset to zero on application pause.
    /// </summary>
    private float mVideoCurrentPosition = 0f;

    /// <summary>
    /// Resets the shared status and calls OnTrackingLost, so children start hidden and the flags
    /// start in the lost state before any callback arrives.
    /// </summary>
    void Start()
    {
        status = (int)Status.NO_POSE;
        statusani = 0;
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }

        // First child VideoPlaybackBehaviour; without one, Update returns at once.
        video = GetComponentInChildren<VideoPlaybackBehaviour>();
        OnTrackingLost();
    }

    void Update()
    {
        if(video == null)
        {
            return;
        }

        // Touches count only while the target is tracked and has been found since the last reset.
        if(!mLostTracking && mHasBeenFound)
        {
            if (UnityEngine.Input.touchCount > 0)
			{
				Plane trackedPlane = new Plane(transform.up,transform.position);
				foreach(UnityEngine.Touch touch in UnityEngine.Input.touches){
					Ray ray = Camera.main.ScreenPointToRay(touch.position);
					
					float distance = 0.0f;
					trackedPlane.Raycast(ray, out distance);
					
					if (touch.phase == TouchPhase.Began){
						RaycastHit hit = new RaycastHit();
						// Physics ray of up to 1000 units; the hit GameObject's name picks the
						// action, and names not listed below do nothing.
						if (Physics.Raycast(ray,out hit,1000)) {
                            switch (hit.collider.gameObject.name)
                            {
                                //Publisher select
                                case "Call":
                                    calling("+15550100000");
                                    break;
                                case "OpenURL":
                                    Application.OpenURL("http://www.shop.example");
                                    break;
                                case "ShareEmail":
                                    Application.OpenURL("mailto:info%40shop.example?subject=Example%20Shop&body=Please%20visit%20Example%20Shop");
                                    break;

								case "Location":
									openMap("3.00000,101.00000");
									break;


                            }
                            
							
						}
					}
				}
			}
        }

        // After a loss, the first frame sees the timer still at 0 and only advances it; from the
        // next frame on, a video in the PLAYING state has its position saved, is paused and is
        // unloaded.
        if(mHasBeenFound && mLostTracking && !videoFinished)
        {
            if(mSecondsSinceLost > 0 && 
                (video.CurrentState == VideoPlayerHelper.MediaState.PLAYING))
            {
                mVideoCurrentPosition = video.VideoPlayer.GetCurrentPosition();
                video.VideoPlayer.Pause();

                // videoFinished is set only when Unload succeeds, so after a failed unload this
                // block stays eligible on later frames.
                if(video.VideoPlayer.Unload())
                {
                    Debug.Log("EvvatoDebug: UnLoaded Video: " + video.m_path);
                    videoFinished = true;
                }
            }
            mSecondsSinceLost += Time.deltaTime;
        }

        // Deferred load begun by the first detection. If focus was removed by a loss before the
        // download finished, the hold is simply cleared. The next detection then takes the
        // direct-load path in OnTrackingFound.
        if(mIsLoadOnHold && video.isDownloaded())
        {
            if (video.IsFocusing)
            {
                
                if (video.VideoPlayer.Load(video.m_path,
                                       VideoPlayerHelper.MediaType.ON_TEXTURE,
                                       true,
                                       mVideoCurrentPosition))
                {
                    Debug.Log("Evvato: Loaded Video on update: " + video.m_path);
                    mIsLoadOnHold = false;
                    // Hides the connecting indicator now that the video is loaded.
                    ConnectingText.instance.Disable();
                }
            }
            else
            {
                mIsLoadOnHold = false;
            }
        }

       
    }

    /// <summary>
    /// After at least one detection, a pause returns the handler to its initial state, so the next
    /// detection restarts the download and plays from zero. A pause before any detection changes
    /// nothing.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if(pause)
        {
            if(!mIsFirstFound)
            {
                mIsFirstFound = true;
                mHasBeenFound = false;
                mIsLoadOnHold = false;
                mVideoCurrentPosition = 0f;
                OnTrackingLost();
                Debug.Log("evvato: paused");
            }
        }
    }

    #endregion // UNITY_MONOBEHAVIOUR_METHODS
    
    void OnGUI()
    {
    }
    /// <summary>
    /// Hands a tel: URI for the number to the platform URL handler.
    /// </summary>
    private void calling(string number)
    {
        Application.OpenURL("tel:" + number);
    }

	/// <summary>
	/// The location is appended unencoded as the query of a maps web URL, e.g. a comma-separated
	/// coordinate pair.
	/// </summary>
	private void openMap(string location)
	{
		Application.OpenURL("http://maps.google.com/maps?q=" + location);
	}

    #region PUBLIC_METHODS

    /// <summary>
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // Only DETECTED and TRACKED count as found; every other status, including
        // EXTENDED_TRACKED, is handled as a loss.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED)
        {
            status = (int)Status.TRACKED;
            isTracked = true;
            OnTrackingFound();
        }
        else
        {
            status = (int)Status.NO_POSE;
            isTracked = false;
            statusani = 0;
            OnTrackingLost();
        }
    }

    #endregion // PUBLIC_METHODS
    


    #region PRIVATE_METHODS

    /// <summary>
    /// Shows all child renderers and colliders, then takes one of three paths. Offline with a
    /// remote video, it only marks the target found. On the first detection, it starts the download
    /// and leaves loading to Update. On later detections, it loads and plays directly unless a load
    /// is on hold or the video repeats.
    /// </summary>
    private void OnTrackingFound()
    {
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>();
        Collider[] colliderComponents = GetComponentsInChildren<Collider>();
        
        foreach (Renderer component in rendererComponents)
        {
            component.enabled = true;
        }
        
        foreach (Collider component in colliderComponents)
        {
            component.enabled = true;
        }
        
        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");


        // With no network and a path containing a scheme separator, e.g. an http URL, the video
        // cannot be fetched, so only the no-connection message is shown. Local paths fall through.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (video.m_path.Contains("://"))
            {
                ConnectingText.instance.SetNoConnection(true);
                mHasBeenFound = true;
                mLostTracking = false;
                return;
            }
        }
        ConnectingText.instance.SetNoConnection(false);


        // The first detection only starts the download and sets the hold flag; the actual Load
        // happens in Update once the download finishes.
        if (mIsFirstFound)
        {
            video.setFocusing(true);
            video.StartDownload();
            mIsFirstFound = false;
            mIsLoadOnHold = true;
            mHasBeenFound = true;
            mLostTracking = false;
            return;
        }
        else
        {
            // On a later detection with the download still pending, the connecting indicator is
            // shown and focus is restored.
            if(!video.isDownloaded())
            {
                ConnectingText.instance.Enable();
                video.setFocusing(true);
            }
        }

        if(video != null)
        {
            // Skipped while a deferred load is still on hold, so the player is not loaded from two
            // places. Also skipped when video.repeat is set.
            if(!mIsLoadOnHold)
            {
                if (!video.repeat)
                {
                    video.setFocusing(true);
                    // Starts at the position saved by the last unload, so playback resumes where
                    // it stopped when tracking was lost.
                    if (video.VideoPlayer.Load(video.m_path,
                                      VideoPlayerHelper.MediaType.ON_TEXTURE,
                                      true,
                                      mVideoCurrentPosition))
                    {
                        Debug.Log("Loaded Video ontrackfound: " + video.m_path);
                    }


                    // PAUSED, READY and STOPPED resume from the player's current position.
                    // REACHED_END restarts at zero after resetting the interaction manager. Other
                    // states are left as they are.
                    if (video.VideoPlayer.IsPlayableOnTexture())
                    {
                        VideoPlayerHelper.MediaState mediaState =
                        video.VideoPlayer.GetStatus();

                        // play the video:
                        if (mediaState == VideoPlayerHelper.MediaState.PAUSED ||
                            mediaState == VideoPlayerHelper.MediaState.READY ||
                            mediaState == VideoPlayerHelper.MediaState.STOPPED)
                        {
                            video.VideoPlayer.Play(false,
                            video.VideoPlayer.GetCurrentPosition());

                            // From now on, the video should be playing.
                        }
                        else if (mediaState ==
                        VideoPlayerHelper.MediaState.REACHED_END)
                        {
		        if (m_VideoInteractionManager != null) 
		        {
				m_VideoInteractionManager.Reset();
		        }
                            video.VideoPlayer.Play(false, 0f);
                        }
                    }
                }
            }
           

        }
       
        // Reached only by the direct-load path; both early returns set these flags themselves.
        mHasBeenFound = true;
        mLostTracking = false;
    }


    /// <summary>
    /// Hides all child renderers and colliders, removes the video's focus and restarts the loss
    /// timer. Pausing and unloading are left to Update on later frames.
    /// </summary>
    private void OnTrackingLost()
    {
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>();
        Collider[] colliderComponents = GetComponentsInChildren<Collider>();

        // Disable rendering:
        foreach (Renderer component in rendererComponents)
        {
            component.enabled = false;
        }

        // Disable colliders:
        foreach (Collider component in colliderComponents)
        {
            component.enabled = false;
        }

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");

        ConnectingText.instance.Disable();

        if (video != null)
        {
            video.setFocusing(false);
        }
            
        mLostTracking = true;
        mSecondsSinceLost = 0.0f;
        videoFinished = false;
    }

    /// <summary>
    /// Walks the files in the persistent data folder and returns true on the first whose string
    /// form equals the given name, false when none matches.
    /// </summary>
    private bool CheckVideoExistent(string videoName)
    {
        DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);
        FileInfo[] files = dir.GetFiles("*.*");
        foreach(FileInfo file in files)
        {
            if(file.ToString() == videoName)
            {
                return true;
            }
        }

        return false;
    }

    #endregion // PRIVATE_METHODS
}
