/*
 * Plays one video as a chain of segments on the tracked target; each mVideoButtons entry marks a
 * segment by StartAt and StopAt. Each frame, Update checks whether playback has passed the current
 * segment's StopAt. If so, it loops back to StartAt, seeks to the segment named by NextVideoID, or
 * pauses and resets to the first segment. Touches that start on a collider can jump to a segment
 * offered by the current one, or restart from the first segment through mReplayButton.
 * mCurrentVideoIndex is the shared state that Reset and JumpVideoTo write and everything else
 * reads.
 */
using UnityEngine;
using Vuforia;

 public class VideoInteractionManager : MonoBehaviour {

    // demo for single video only
    public GameObject mReplayButton;

	// demo more than 1 video
	public VideoButton[] mVideoButtons;

	private VideoPlaybackBehaviour mVideo;
	/// <summary>
	/// Index into mVideoButtons of the segment now playing; Update does nothing while it is
	/// negative.
	/// </summary>
	private int mCurrentVideoIndex;



    void Start() {
        // This lookup must come before Reset, because Reset reads mVideo.VideoPlayer.
        mVideo = GetComponentInChildren<VideoPlaybackBehaviour>();
        Reset();
    }

	void Update() {
		// check if video is nothing or video is out of range
		if (mVideo == null || mCurrentVideoIndex < 0) {
			return;
		}

		VideoButton CurVideoButton = mVideoButtons [mCurrentVideoIndex];

		// A UnityException from the player ends this frame early, so touch handling is also
		// skipped.
		try 
		{
			
			if (mVideo.VideoPlayer == null) 
			{
				return;
			}

			// check if current playing video is end, replay or stop
	        if( mVideo.VideoPlayer.GetCurrentPosition() > CurVideoButton.StopAt ) // End of clip.
	        {
				// re-play this video
	            if( CurVideoButton.Loop ) 
				{
					// Example: with StartAt 5 and StopAt 12, once the position passes 12 it seeks
					// back to 5, so the segment repeats until a touch jumps elsewhere.
					mVideo.VideoPlayer.SeekTo( CurVideoButton.StartAt );
	            }
				// play to next video
				else 
				{
					string nextVideoID = mVideoButtons[mCurrentVideoIndex].NextVideoID;
					Debug.Log("EvvatoDebug: next video ID "+ nextVideoID);
					// go to next video
					if(nextVideoID != null && nextVideoID != string.Empty) {
						// An unknown ID makes SearchVideo return -1, so JumpVideoTo does nothing
						// and the same check repeats on the next frame.
						JumpVideoTo(SearchVideo(nextVideoID));
					} 
					// end
					else 
					{
						// With no next segment the chain ends: playback pauses and Reset rewinds
						// to segment 0 at position 0.
						mVideo.VideoPlayer.Pause();
						Reset();
					}
				}
	        }
		}
		catch (UnityEngine.UnityException){
			return;
		}

		// listen to touch input
		if( Input.touchCount > 0 ) {
			
			// get ray
			Plane objPlane = new Plane(transform.up, transform.position);		
			foreach ( Touch touch in Input.touches ) 
			{
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				float rayDistance = 0f;
				objPlane.Raycast(ray, out rayDistance);

				// get touch
				if ( touch.phase == TouchPhase.Began ) 
				{
					RaycastHit hit = new RaycastHit();
					// Only colliders within 1000 units of the camera along the touch ray are
					// considered.
					if (Physics.Raycast(ray, out hit, 1000)) 
					{
						// jump to video if is button
						if(JumpVideoTo(SearchVideoInActive(hit.collider.gameObject))){
							// A hit on a segment button skips the replay check for this touch.
							continue;
						}
						//if is playing button, replay current video
						if (mReplayButton == hit.collider.gameObject) {
						    // Reset sets the index to 0, so playback resumes from the first
						    // segment's StartAt.
						    Reset();
							mVideo.VideoPlayer.Play(false, mVideoButtons[mCurrentVideoIndex].StartAt);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Pausing the app rewinds to the first segment, so playback starts over when the app resumes.
	/// </summary>
	void OnApplicationPause(bool pause)
    {
        if (pause) 
		{
            Reset();
        }
    }

    public void Reset() 
	{
		// reset current video to the first item
		if (mVideoButtons.Length > 0) 
		{
			mCurrentVideoIndex = 0;
		}
		if (mVideo != null && mVideo.VideoPlayer != null) 
		{
        	mVideo.VideoPlayer.SeekTo(0);
		}
    }

	// return video array id
	int SearchVideo(string targetVideoID)
	{
		// Linear search; with duplicate IDs the first entry wins, and no match gives -1.
		for (int i=0; i< mVideoButtons.Length; i++) 
		{
			if (mVideoButtons[i].VideoID == targetVideoID) 
			{
				return i;
			}
		}
		return -1;
	}

	int SearchVideo(GameObject targetButton)
	{
		// Entries without a Button are skipped, so a null target never matches.
		for (int i=0; i< mVideoButtons.Length; i++) 
		{
			if (mVideoButtons[i].Button != null && mVideoButtons[i].Button == targetButton) 
			{
				return i;
			}
		}
		return -1;
	}


	int SearchVideoInActive(GameObject targetButton)
	{
		// Only buttons listed in the current segment's NextButtonVideoID count; a button belonging
		// to any other segment gives -1.
		VideoButton CurVideoButton = mVideoButtons [mCurrentVideoIndex];
		foreach(string vId in CurVideoButton.NextButtonVideoID) 
			{
				int index = SearchVideo(vId);
				if (index >= 0 && mVideoButtons [index].Button == targetButton) {
					return index;
				}
			}
		return -1;
	}

	bool JumpVideoTo(int targetIndex)
	{
		// Any negative index is rejected, and the current index stays unchanged.
		if (targetIndex >= 0) 
		{
			mVideo.VideoPlayer.SeekTo(mVideoButtons[targetIndex].StartAt);
			Debug.Log("EvvatoDebug: Start At "+ mVideoButtons[targetIndex].StartAt);
			Debug.Log("EvvatoDebug: video position jump to"+ mVideo.VideoPlayer.GetCurrentPosition());
			// The index is updated only after the seek, so Update's next StopAt check uses the new
			// segment.
			mCurrentVideoIndex = targetIndex;
			return true;
		}
		return false;
	}

	public void DisableAllButtons() {
		Debug.Log("EvvatoDebug: button? DisableAllButtons");
		// Hides every segment button; EnableNextButtonsIn then shows only the choices that one
		// segment offers.
		foreach (VideoButton vb in mVideoButtons) {
			if (vb.Button != null) 
			{
				vb.Button.SetActive (false);
			}
		}
	}

	void EnableNextButtonsIn(int videoIndex) {
		VideoButton videoButton = mVideoButtons [videoIndex];
		foreach(string vId in videoButton.NextButtonVideoID) 
		{
			Debug.Log("EvvatoDebug: button? "+ vId);
			int index = SearchVideo(vId);
			// IDs that match no entry, or entries without a Button, are skipped.
			if (index >= 0 && mVideoButtons [index].Button != null) 
			{
				Debug.Log("EvvatoDebug: set active");
				mVideoButtons [index].Button.SetActive (true);
			}
		}
	}
}
