/*
 * Takes a screenshot of the AR view when the button is touched and offers to save it to the
 * gallery. Update drives a state machine. NEUTRAL waits for a touch on the GUITexture button, then
 * hides the frame, banner and ARSceneUI and starts a capture into fbscreenshot.png under
 * persistentDataPath. TRIGGERED shows a spinner until that file exists, then SHOW_MENU restores
 * the overlay while OnGUI shows a Save/Cancel window. Save moves to PHOTO_SAVED, and OK or Cancel
 * delete the file and return to NEUTRAL. The file's existence is the only condition that ends
 * TRIGGERED.
 */
using UnityEngine;
using System.Collections;
using System.IO;


public class FacebookShare : MonoBehaviour {
	public enum FacebookShareStatus
	{
		NEUTRAL,
		CAMERA,
		TRIGGERED,
		SHOW_MENU,
		PHOTO_SAVED,
	}

	private const string mText = "Photo Captured";
	public GUITexture frame;
	public GUITexture ads_banner;

	public ARSceneUI m_ARSceneUI;

	public Texture Spinner;

	GUITexture facebookButton;
	Texture2D facebookButton_down;

	float spinnerX;
	float spinnerY;
	float spinnerWidth;
	float spinnerHeight;
	float textureX = 0f;
	float textureY = 0f;
	float textureWidth = 0f;
	float textureHeight = 0f;

	FacebookShareStatus mPageState;

	private GUISkin mGUISkin;

	/// <summary>
	/// Only portrait and the two landscape poses update this field, so face-up or upside-down
	/// readings keep the previous value for the next capture.
	/// </summary>
	ScreenOrientation lastScreenOrientation = ScreenOrientation.Portrait;

	// Use this for initialization
	void Start ()
	{	
		facebookButton = GetComponent<GUITexture>();

		//assign the place of facebook button
		if(facebookButton!=null)
		{
		textureWidth = Screen.height/14f;
		textureHeight = textureWidth;
		}

		// On a 1080x1920 screen the width is 1920/14 = 137.1, x is 540 - 137.1 = 402.9 and y is
		// -960 + 3240/20 = -798, with the integer divisions truncating first.
		textureX = Screen.width/2 - textureWidth;
		textureY = -Screen.height/2 +  Screen.width*3/20;


		facebookButton.pixelInset = new Rect(textureX,textureY,textureWidth,textureHeight);
		// A leftover screenshot is removed so the TRIGGERED check cannot pass before a new capture
		// is written.
		if(System.IO.File.Exists(Application.persistentDataPath + "/fbscreenshot.png"))
		{
			System.IO.File.Delete(Application.persistentDataPath + "/fbscreenshot.png");
		}

		mGUISkin = Resources.Load("GUISkin/UISkinFacebook") as GUISkin;

		mPageState = FacebookShareStatus.NEUTRAL;

		if( Spinner != null )
		{	
			// The spinner is a centered square one sixth of the screen width. On 1080x1920 it is
			// 180 pixels placed at (450, 870).
			spinnerHeight = Screen.width / 6;
			spinnerWidth = spinnerHeight;

			spinnerY = Screen.height / 2f - spinnerWidth / 2f;
			spinnerX = Screen.width / 2f - spinnerHeight / 2f;

		}
	}
	
	// Update is called once per frame
	void Update ()
	{
				if (Input.deviceOrientation == DeviceOrientation.LandscapeRight) {
						lastScreenOrientation = ScreenOrientation.LandscapeRight;
				}

				if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft) {
						lastScreenOrientation = ScreenOrientation.LandscapeLeft;
				}

				if (Input.deviceOrientation == DeviceOrientation.Portrait) {
						lastScreenOrientation = ScreenOrientation.Portrait;
				}


		if (mPageState == FacebookShareStatus.NEUTRAL)
		{
			foreach (Touch touch in Input.touches)
			{
			bool rectTouchStatus = facebookButton.HitTest(touch.position);
			//test whether touch on the place
			if (touch.phase == TouchPhase.Began && rectTouchStatus)
				{
					facebookButton.color = new Color(0.3f, 0.3f, 0.3f);
					// ScreenshotEncode reads pixels only after WaitForEndOfFrame, so the overlays
					// hidden here are already gone from the captured frame.
					frame.enabled = false;
					ads_banner.enabled = false;
					m_ARSceneUI.HideGUI();
					m_ARSceneUI.DisableGUI();
					GetComponent<GUITexture>().enabled = false;
					Debug.Log("Evvato: " + lastScreenOrientation);
					// ScreenshotEncode rotates landscape captures into a portrait image. Portrait
					// uses Unity's own capture under the same file name.
					if(lastScreenOrientation == ScreenOrientation.LandscapeLeft)
					{
					StartCoroutine(ScreenshotEncode(true));
					}
					else if(lastScreenOrientation == ScreenOrientation.LandscapeRight)
					{
					StartCoroutine(ScreenshotEncode(false));
					}
					else{
					Application.CaptureScreenshot("fbscreenshot.png");
					}
					mPageState = FacebookShareStatus.TRIGGERED;
				}
			}
		}

		// This check is polled every frame, and the state only advances once a capture has written
		// the file.
		if( mPageState == FacebookShareStatus.TRIGGERED && System.IO.File.Exists(Application.persistentDataPath + "/fbscreenshot.png"))
		{
			//enable the frame again	
			mPageState = FacebookShareStatus.SHOW_MENU;
			frame.enabled = true;
			ads_banner.enabled = true;
			m_ARSceneUI.UnhideGUI();
			GetComponent<GUITexture>().enabled = true;
		}
		if (mPageState == FacebookShareStatus.SHOW_MENU)
		{
			// In the menu, Escape dismisses it. In any other state, Escape leaves for the "mymain"
			// scene.
			if(Input.GetKeyUp(KeyCode.Escape))
				{facebookButton.color = new Color(0.5f, 0.5f, 0.5f);
				m_ARSceneUI.EnableGUI();
				mPageState = FacebookShareStatus.NEUTRAL;}	
		}
		else
		{
			if(Input.GetKeyUp(KeyCode.Escape))
				{Application.LoadLevel("mymain");}

		}
	}


	void OnGUI()
	{	
		if( mPageState == FacebookShareStatus.TRIGGERED )
		{
			if( Spinner != null )
			{
				// Integer division steps the spinner 30 degrees every 2 frames: frame 5 gives 5/2
				// = 2, so 60 degrees.
				float rotatingAngle = Time.frameCount/2 * 30;
				Rect spinnerRect = new Rect(spinnerX ,spinnerY,spinnerWidth,spinnerHeight);
				GUIUtility.RotateAroundPivot(rotatingAngle, spinnerRect.center);
				GUI.DrawTexture(spinnerRect, Spinner);
			}
		}


		if(mPageState == FacebookShareStatus.SHOW_MENU)
		{
			
			// Window coordinates are laid out for a 640-wide screen and scaled around the center.
			// At 1080 wide the scale is 1.6875, so the 460x330 window covers about 776x557 pixels.
			float scale = Screen.width/640f;
			Vector2 screenCenter = new Vector2(Screen.width/2f, Screen.height/2f);
			GUIUtility.ScaleAroundPivot(new Vector2(scale,scale), screenCenter);
			GUI.Window(0, new Rect(screenCenter.x - 230, screenCenter.y - 165, 460, 330), DrawWindowContent, string.Empty, mGUISkin.window );
			GUIUtility.ScaleAroundPivot(Vector2.one, screenCenter);
		}

		if(mPageState == FacebookShareStatus.PHOTO_SAVED)
		{

			float scale = Screen.width/640f;
			Vector2 screenCenter = new Vector2(Screen.width/2f, Screen.height/2f);
			GUIUtility.ScaleAroundPivot(new Vector2(scale,scale), screenCenter);
			GUI.Window(0, new Rect(screenCenter.x - 230, screenCenter.y - 200, 460, 400), DrawSavedWindowContent, string.Empty, mGUISkin.window );
			GUIUtility.ScaleAroundPivot(Vector2.one, screenCenter);
		}
	}//onGUI



	void DrawWindowContent(int id)
	{
		GUI.Label(new Rect(90,20,460,240), mText, mGUISkin.label);
		if( GUI.Button(new Rect(30, 100f, 400, 60), "Save to Gallery", mGUISkin.button) )
		{
			// ScreenshotManager saves in a coroutine, and the state switches to PHOTO_SAVED at
			// once without waiting for it.
			StartCoroutine(ScreenshotManager.Save("Evvato", "Evvato" ,true) ); 
			mPageState = FacebookShareStatus.PHOTO_SAVED;
		}

		if( GUI.Button(new Rect(30, 200f, 400, 60), "Cancel", mGUISkin.button) )
		{
			if(System.IO.File.Exists(Application.persistentDataPath + "/fbscreenshot.png"))
			{
				System.IO.File.Delete(Application.persistentDataPath + "/fbscreenshot.png");
			}
			facebookButton.color = new Color(0.5f, 0.5f, 0.5f);
			m_ARSceneUI.EnableGUI();
			mPageState = FacebookShareStatus.NEUTRAL;
		}
	}

	void DrawSavedWindowContent(int id)
	{
		GUI.Label(new Rect(120,20,460,240), "Photo Saved", mGUISkin.label);

		if( GUI.Button(new Rect(30, 80f, 400, 60), "OK", mGUISkin.button) )
		{
			if(System.IO.File.Exists(Application.persistentDataPath + "/fbscreenshot.png"))
			{
				System.IO.File.Delete(Application.persistentDataPath + "/fbscreenshot.png");
			}
			facebookButton.color = new Color(0.5f, 0.5f, 0.5f);
			m_ARSceneUI.EnableGUI();
			mPageState = FacebookShareStatus.NEUTRAL;
			
		}

		GUI.Label(new Rect(-10,160,460,240), "Please ensure your phone allow\nEvvato to access your photos.", mGUISkin.label);
		GUI.Label(new Rect(-10,260,460,320), "*Go to your phone Settings>\nPrivacy>Photo and enable\naccess", mGUISkin.label);
	}

	IEnumerator SaveAssetImage()
	{	
		//save the screenshot in gallery
		byte[] bytes = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/fbscreenshot.png");
		string path = Application.persistentDataPath + "/fbscreenshot.png";
		File.WriteAllBytes(path, bytes);
		yield return new WaitForEndOfFrame();
		StartCoroutine( ScreenshotManager.SaveExisting(path, true) );
		
		facebookButton.color = new Color(0.5f, 0.5f, 0.5f);
		m_ARSceneUI.EnableGUI();
		mPageState = FacebookShareStatus.NEUTRAL;
	}

	IEnumerator ScreenshotEncode(bool isLeftOrientation)
	{	
		// wait for graphics to render
		yield return new WaitForEndOfFrame();

		Texture2D texture = new Texture2D( Screen.width, Screen.height, TextureFormat.RGB24, false );

		texture.ReadPixels( new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		texture.Apply();

		// The output swaps width and height, so a landscape frame becomes a portrait image.
		Texture2D rotatedTexture = new Texture2D( Screen.height, Screen.width, TextureFormat.RGB24, false );

		if(isLeftOrientation)
		{
			for(int x=0; x<Screen.width; x++)
			{
				for(int y=0; y<Screen.height; y++)
				{
					Color orig_color = texture.GetPixel(x, y);

					// For a left turn, pixel (x, y) goes to (H-1-y, x). On a 4x3 screen, (0,0)
					// lands at (2,0) and (3,2) lands at (0,3).
					rotatedTexture.SetPixel(Screen.height-1-y, x, orig_color );
				}
			}
		}
		else
		{
			for(int x=0; x<Screen.width; x++)
			{
				for(int y=0; y<Screen.height; y++)
				{
					Color orig_color = texture.GetPixel(x, y);

					// For a right turn, pixel (x, y) goes to (y, W-1-x). On a 4x3 screen, (0,0)
					// lands at (0,3) and (3,2) lands at (2,0).
					rotatedTexture.SetPixel(y, Screen.width-1-x, orig_color );
				}
			}
		}







		// This waits one more frame before encoding. The file appears only after the write below,
		// which is what ends the TRIGGERED state.
		yield return 0;
		


		byte[] bytes = rotatedTexture.EncodeToPNG();
		string path = Application.persistentDataPath + "/fbscreenshot.png";
		System.IO.File.WriteAllBytes(path, bytes);
		// Both textures are destroyed once the PNG is written, because Unity textures hold native
		// memory that garbage collection alone does not release.
		Destroy(texture);
		Destroy(rotatedTexture);
	}
}
