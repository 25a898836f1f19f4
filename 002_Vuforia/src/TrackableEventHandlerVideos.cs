/*
 * Handles Vuforia tracking callbacks for this target with the same found, lost, download and
 * deferred-load flow as the simpler handler. It also counts EXTENDED_TRACKED as found, plays
 * optional audio, and reports the found state to ARSceneUI. For hunt content, it swaps the video
 * path and voucher visibility based on HuntManager. A touch on a GetString child opens a link or
 * loads a scene, then locks and unlocks tracking. After that the handler is reset through
 * OnApplicationPause(true). LockVideo acts on every TrackableBehaviour in the scene and on the
 * camera device, not just this target.
 */
using System.IO;
using LitJson;
using UnityEngine;
using System.Xml.XPath;
using System.Xml.Serialization;  
using UnityEngine.UI;
using Vuforia;

public class TrackableEventHandlerVideos : MonoBehaviour, ITrackableEventHandler
{
	#region PRIVATE_MEMBER_VARIABLES

	/// <summary>
	/// Optional clip played on each detection and again after a deferred load, paused on loss.
	/// </summary>
	public AudioSource mFoundAudio;

	private TrackableBehaviour mTrackableBehaviour;
	private VideoPlaybackBehaviour video;
	private bool mIsFirstFound = true;
	private bool mHasBeenFound = false;
	private bool mIsLoadOnHold = false;
	/// <summary>
	/// Mirrors the found flag pushed to ARSceneUI by SetFoundVideoForUI and exposed through
	/// IsFound; OnApplicationPause uses it to decide whether to unlock tracking first.
	/// </summary>
	private bool mIsOnTracking = false;
	
	private bool mLostTracking = false;
	private bool videoFinished = false;
	private float mSecondsSinceLost = 0.0f;
	
	private float distanceToCamera = 0f;
	
	/// <summary>
	/// For hunt content, the two paths that OnTrackingFound swaps video.m_path between, depending
	/// on whether HuntManager reports this GameObject's name as scanned.
	/// </summary>
	public string ValidVideoURL = string.Empty;
	public string InvalidVideoURL = string.Empty;
	
	private GUISkin mGUISkin;
	
	private GUIStyle text2Style;
	#endregion // PRIVATE_MEMBER_VARIABLES
	public string name;
	/// <summary>
	/// Static, so the value is shared by every handler instance and reflects whichever one changed
	/// state last.
	/// </summary>
	public static int status = (int)Status.NO_POSE;
	public static int statusani = 0;
	
	public bool IsFound {get {return mIsOnTracking;} }
	
	public bool isTracked = false;
	/// <summary>
	/// When true, OnTrackingFound consults HuntManager with this GameObject's name before showing
	/// anything.
	/// </summary>
	public bool isHuntContent = false;
	#region UNITY_MONOBEHAVIOUR_METHODS
	
	/// <summary>
	/// Start position for the next Load, saved when Update unloads the video after a loss; reset to
	/// zero on pause.
	/// </summary>
	private float mVideoCurrentPosition = 0f;
	
	/// <summary>
	/// Registers for tracking callbacks and prepares a white, size-20 text style. It ends with
	/// OnTrackingLost, so children start hidden and the flags start in the lost state.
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
		
		video = GetComponentInChildren<VideoPlaybackBehaviour>();
		mGUISkin = Resources.Load("GUISkin/UserInterfaceSkin") as GUISkin;
		text2Style = new GUIStyle();
		text2Style.fontSize = 20;
		text2Style.normal.textColor = Color.white;
		OnTrackingLost();
	}
	void OnDestroy()
	{
		Destroy(gameObject);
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
						if (Physics.Raycast(ray,out hit,1000)) {
							// Each GetString child is checked against the hit. A child acts only
							// when it is the hit object, its Getstring() value is non-null, and
							// its name is Web, Email, Phone, Pdf, Extra, Map or Facebook. The
							// voucher check below sits inside this loop, so it runs once per
							// child.
							foreach(GetString getString in GetComponentsInChildren<GetString>())
							{
								// A hit on the voucher object loads the Redeem scene when FB
								// reports a login, and the FbLogin scene otherwise.
								if(hit.collider.gameObject.name == GetInfoXml.VIEW_VOUCHER)
								{
									if(FB.IsLoggedIn)
									{
										Application.LoadLevel("Redeem");
									}
									else
									{
										Application.LoadLevel("FbLogin");
									}	
								}
								
								if(getString.gameObject.GetComponent<GetString>().Getstring() != null)
								{
									if(hit.collider.gameObject == getString.gameObject && getString.gameObject.name == "Web")
									{
										Application.OpenURL(getString.gameObject.GetComponent<GetString>().Getstring());
										
										// After the link opens, ARSceneUI is marked locked and
										// found, LockVideo(true) stops tracking and the camera,
										// and OnApplicationPause(true) runs. Since found was just
										// set, that call clears it, runs LockVideo(false) to
										// restart tracking and the camera, then resets this
										// handler.
										ARSceneUI aRSceneUI = (ARSceneUI)GameObject.FindObjectOfType(typeof(ARSceneUI));
										
										aRSceneUI.IsLockVideo = true;
										SetFoundVideoForUI(true);
										LockVideo(true);
										OnApplicationPause(true);
									}
								}
								
								if(getString.gameObject.GetComponent<GetString>().Getstring() != null)
								{
									if(hit.collider.gameObject == getString.gameObject && getString.gameObject.name == "Email")
									{
										// The value follows mailto: unencoded as the recipient.
										Application.OpenURL("mailto:" + getString.gameObject.GetComponent<GetString>().Getstring());
										
										ARSceneUI aRSceneUI = (ARSceneUI)GameObject.FindObjectOfType(typeof(ARSceneUI));
										
										aRSceneUI.IsLockVideo = true;
										SetFoundVideoForUI(true);
										LockVideo(true);
										OnApplicationPause(true);
									}
								}
								
								if(getString.gameObject.GetComponent<GetString>().Getstring() != null)
								{
									if(hit.collider.gameObject == getString.gameObject && getString.gameObject.name == "Phone")
									{
										calling(getString.gameObject.GetComponent<GetString>().Getstring());
										
										ARSceneUI aRSceneUI = (ARSceneUI)GameObject.FindObjectOfType(typeof(ARSceneUI));
										
										aRSceneUI.IsLockVideo = true;
										SetFoundVideoForUI(true);
										LockVideo(true);
										OnApplicationPause(true);
									}
								}
								
								if(getString.gameObject.GetComponent<GetString>().Getstring() != null)
								{
									if(hit.collider.gameObject == getString.gameObject && getString.gameObject.name == "Pdf")
									{
										Application.OpenURL(getString.gameObject.GetComponent<GetString>().Getstring());
										
										ARSceneUI aRSceneUI = (ARSceneUI)GameObject.FindObjectOfType(typeof(ARSceneUI));
										
										aRSceneUI.IsLockVideo = true;
										SetFoundVideoForUI(true);
										LockVideo(true);
										OnApplicationPause(true);
									}
								}
								
								if(getString.gameObject.GetComponent<GetString>().Getstring() != null)
								{
									if(hit.collider.gameObject == getString.gameObject && getString.gameObject.name == "Extra")
									{
										Application.OpenURL(getString.gameObject.GetComponent<GetString>().Getstring());
										
										ARSceneUI aRSceneUI = (ARSceneUI)GameObject.FindObjectOfType(typeof(ARSceneUI));
										
										aRSceneUI.IsLockVideo = true;
										SetFoundVideoForUI(true);
										LockVideo(true);
										OnApplicationPause(true);
									}
								}
								
								if(getString.gameObject.GetComponent<GetString>().Getstring() != null)
								{
									if(hit.collider.gameObject == getString.gameObject && getString.gameObject.name == "Map")
									{
										openMap(getString.gameObject.GetComponent<GetString>().Getstring());
										
										ARSceneUI aRSceneUI = (ARSceneUI)GameObject.FindObjectOfType(typeof(ARSceneUI));
										
										aRSceneUI.IsLockVideo = true;
										SetFoundVideoForUI(true);
										LockVideo(true);
										OnApplicationPause(true);
									}
								}
								
								if(getString.gameObject.GetComponent<GetString>().Getstring() != null)
								{
									if(hit.collider.gameObject == getString.gameObject && getString.gameObject.name == "Facebook")
									{
										// Stores the persistent data path joined with the value,
										// e.g. photo.jpg gives persistentDataPath/photo.jpg, under
										// PhotoPath before the same lock-and-reset sequence.
										PlayerPrefs.SetString("PhotoPath", Application.persistentDataPath + "/" + getString.gameObject.GetComponent<GetString>().Getstring());
										
										ARSceneUI aRSceneUI = (ARSceneUI)GameObject.FindObjectOfType(typeof(ARSceneUI));
										
										aRSceneUI.IsLockVideo = true;
										SetFoundVideoForUI(true);
										LockVideo(true);
										OnApplicationPause(true);
										
										Application.LoadLevel("FacebookTestScene");
									}
								}
								
							}
						}
					}
				}
			}
		}
		
		// After a loss, the first frame only advances the timer from 0; from the next frame on, a
		// PLAYING video has its position saved, is paused and is unloaded once.
		if(mHasBeenFound && mLostTracking && !videoFinished)
		{
			if(mSecondsSinceLost > 0 &&
			   (video.CurrentState == VideoPlayerHelper.MediaState.PLAYING))
			{
				mVideoCurrentPosition = video.VideoPlayer.GetCurrentPosition();
				video.VideoPlayer.Pause();
				
				if(video.VideoPlayer.Unload())
				{
					Debug.Log("UnLoaded Video: " + video.m_path);
					videoFinished = true;
				}
			}
			mSecondsSinceLost += Time.deltaTime;
		}
		
		// Deferred load from the first detection. It loads when the download is done and focus
		// remains, and otherwise just clears the hold.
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
					ConnectingText.instance.Disable();
					// Plays the found audio again, because the deferred load completes after the
					// detection that already played it.
					if (mFoundAudio != null)
					{
						mFoundAudio.Play();
					}
				}
			}
			else
			{
				mIsLoadOnHold = false;
			}
		}
		
		
	}
	
	/// <summary>
	/// Also called directly by the touch handler. If a found video is showing, the UI flag is
	/// cleared and tracking and the camera are unlocked. Then, after at least one detection, the
	/// handler returns to its first-found state.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (pause == true)
		{
			if (mIsOnTracking)
			{
				SetFoundVideoForUI(false);
				LockVideo(false);
			}
			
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
		if (ConnectingText.instance.IsConnecting())
		{
		}
	}
	/// <summary>
	/// Hands a tel: URI for the number to the platform URL handler.
	/// </summary>
	void calling(string number)
	{
		Application.OpenURL("tel:"+number);
	}
	
	/// <summary>
	/// The location is appended unencoded as the query of a maps web URL.
	/// </summary>
	void openMap(string location)
	{
		Application.OpenURL("http://maps.google.com/maps?q="+location);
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
		// EXTENDED_TRACKED also counts as found, so content stays shown while the target is held
		// only by extended tracking.
		if (newStatus == TrackableBehaviour.Status.DETECTED ||
		    newStatus == TrackableBehaviour.Status.TRACKED ||
		    newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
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
	/// Applies hunt rules first, then shows children, plays audio and marks the UI found. It then
	/// follows the offline, first-detection or direct-load path.
	/// </summary>
	void OnTrackingFound()
	{
		bool isHuntComplete = false;

		// If not yet scanned, a path set to ValidVideoURL switches to InvalidVideoURL; if scanned,
		// the reverse happens and the voucher may show. After a switch, video.run() is called and
		// the first-found state is restored, so the download path below runs for the new path.
		if (isHuntContent)
		{
			if (!HuntManager.ScannedHunt(this.gameObject.name))
			{
				
				if (video.m_path == ValidVideoURL)
				{
					video.m_path = InvalidVideoURL;
					video.run();
					mIsFirstFound = true;
					mHasBeenFound = false;
					mIsLoadOnHold = false;
					mVideoCurrentPosition = 0f;
				}
			} else {
				if (video.m_path == InvalidVideoURL)
				{
					video.m_path = ValidVideoURL;
					video.run();
					mIsFirstFound = true;
					mHasBeenFound = false;
					mIsLoadOnHold = false;
					mVideoCurrentPosition = 0f;
				}

				isHuntComplete = true;

			}
		}

		
		Renderer[] rendererComponents = GetComponentsInChildren<Renderer>();
		Collider[] colliderComponents = GetComponentsInChildren<Collider>();
		
		// The voucher object is enabled only when the hunt is complete; otherwise it keeps the
		// disabled state set by OnTrackingLost.
		foreach (Renderer component in rendererComponents)
		{
			if (component.gameObject.name != GetInfoXml.VIEW_VOUCHER)
			{
				component.enabled = true;
			} else {
				if (isHuntComplete)
				{
					component.enabled = true;
				}
			}
		}
		
		foreach (Collider component in colliderComponents)
		{
			if (component.gameObject.name != GetInfoXml.VIEW_VOUCHER)
			{
				component.enabled = true;
			} else {
				if (isHuntComplete)
				{
					component.enabled = true;
				}
			}
		}
		
		if (mFoundAudio != null)
		{
			mFoundAudio.Play();
		}
		// The UI is told the video is found before the offline check, so it shows as found even
		// when nothing can play.
		SetFoundVideoForUI(true);
		Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
		
		
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			// Offline, playback can still go ahead if the file exists at
			// persistentDataPath/Video/mVideoName; only a missing file stops here with the
			// no-connection message.
			if (!File.Exists(Application.persistentDataPath + "/Video/" + video.mVideoName))
			{
				ConnectingText.instance.SetNoConnection(true);
				mHasBeenFound = true;
				mLostTracking = false;
				return;
			}
		}
		ConnectingText.instance.SetNoConnection(false);
		
		
		// The first detection only starts the download; Update performs the Load once it finishes.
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
			if(!video.isDownloaded())
			{
				ConnectingText.instance.Enable();
				video.setFocusing(true);
			}
		}
		
		if(video != null)
		{
			if(!mIsLoadOnHold)
			{
				// Loads from the saved position and plays unless a load is on hold or video.repeat
				// is set. A video at REACHED_END restarts from zero.
				if (!video.repeat)
				{
					video.setFocusing(true);
					
					if (video.VideoPlayer.Load(video.m_path,
					                           VideoPlayerHelper.MediaType.ON_TEXTURE,
					                           true,
					                           mVideoCurrentPosition))
					{
						Debug.Log("Loaded Video ontrackfound: " + video.m_path);
					}
					
					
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
							video.VideoPlayer.Play(false, 0f);
						}
					}
				}
			}
			
			
		}
		
		mHasBeenFound = true;
		mLostTracking = false;
	}
	
	
	/// <summary>
	/// Hides all child renderers and colliders, pauses the audio, clears the UI found flag and
	/// restarts the loss timer that Update uses to unload.
	/// </summary>
	void OnTrackingLost()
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
		
		if (mFoundAudio != null)
		{
			mFoundAudio.Pause();
		}
		Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
		
		ConnectingText.instance.Disable();
		
		if (video != null)
		{
			video.setFocusing(false);
		}
		SetFoundVideoForUI(false);
		mLostTracking = true;
		mSecondsSinceLost = 0.0f;
		videoFinished = false;
	}
	
	/// <summary>
	/// Returns true on the first file in the persistent data folder whose string form equals the
	/// name, and false otherwise.
	/// </summary>
	bool CheckVideoExistent(string videoName)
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
	
	/// <summary>
	/// Keeps mIsOnTracking and ARSceneUI.IsFoundVideo equal, looking ARSceneUI up by type on each
	/// call.
	/// </summary>
	void SetFoundVideoForUI(bool isfoundvideo)
	{
		if (isfoundvideo)
		{
			mIsOnTracking = true;
			ARSceneUI aRSceneUI = (ARSceneUI)GameObject.FindObjectOfType(typeof(ARSceneUI));
			
			aRSceneUI.IsFoundVideo = true;
			
		}
		else
		{
			mIsOnTracking = false;
			ARSceneUI aRSceneUI = (ARSceneUI)GameObject.FindObjectOfType(typeof(ARSceneUI));
			
			aRSceneUI.IsFoundVideo = false;
		}
	}
	
	/// <summary>
	/// With true, this handler unregisters, every TrackableBehaviour in the scene is disabled, and
	/// the camera device stops. With false, the handler registers again, all trackables are
	/// enabled, and the camera starts.
	/// </summary>
	public void LockVideo(bool lockvideo)
	{
		if (lockvideo)
		{
			mTrackableBehaviour = GetComponent<TrackableBehaviour>();
			if (mTrackableBehaviour)
			{
				mTrackableBehaviour.UnregisterTrackableEventHandler(this);
			}
			
			TrackableBehaviour[] foundObjects = (TrackableBehaviour[])FindObjectsOfType(typeof(TrackableBehaviour));
			
			foreach (TrackableBehaviour g in foundObjects)
			{
				g.enabled = false;
			}
			
			CameraDevice.Instance.Stop();
		}
		else
		{
			mTrackableBehaviour = GetComponent<TrackableBehaviour>();
			if (mTrackableBehaviour)
			{
				mTrackableBehaviour.RegisterTrackableEventHandler(this);
			}
			
			TrackableBehaviour[] foundObjects = (TrackableBehaviour[])FindObjectsOfType(typeof(TrackableBehaviour));
			
			foreach (TrackableBehaviour g in foundObjects)
			{
				g.enabled = true;
			}
			
			CameraDevice.Instance.Start();
		}
	}
	#endregion // PRIVATE_METHODS
}
