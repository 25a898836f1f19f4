/*
 * Sizes a full-screen background and a centred sharing image to the current screen, then starts
 * loading the "ver1" scene in the background as soon as the layout is set. Only Start does any
 * work; Update and OnGUI are empty.
 */
using UnityEngine;

public class SharingScreenUI : MonoBehaviour {

	public GUITexture background;
	public GUITexture sharingToFacebook;
	public Texture Spinner;

	private float screenWidth;
	private float screenHeight;
	
	private float ori_width = 720; 	// ori width
	private float ori_height = 1280;	// ori height
	//reference resolution
	
	private float widthOffset;	
	private float xOffset = 2;
	private float yOffset = 2;
	private float xAspectRatio;
	private float yAspectRatio;

	private float sharingToFacebookX;
	private float sharingToFacebookY;
	private float sharingToFacebookWidth;
	private float sharingToFacebookHeight;

	// Use this for initialization
	void Start () {
		screenWidth = Screen.width;
		screenHeight = Screen.height;


		// These are scale factors from the 720x1280 reference, and only the vertical one is used.
		// For example, a 1080x1920 screen gives 1.5.
		xAspectRatio = screenWidth / ori_width;
		yAspectRatio = screenHeight / ori_height;

		if(background != null){
			background.pixelInset = new Rect(-screenWidth/2,-screenHeight/2,screenWidth,screenHeight);
		}
		if(sharingToFacebook != null){
			sharingToFacebookHeight = sharingToFacebook.texture.height*yAspectRatio;
			// Width follows the scaled height to keep the texture's aspect ratio. A 400x200
			// texture at 1.5 becomes 600x300, with its inset origin at (-300,-150).
			sharingToFacebookWidth = sharingToFacebook.texture.width * (sharingToFacebookHeight/sharingToFacebook.texture.height);
			
			sharingToFacebookX = -(sharingToFacebookWidth/2);
			sharingToFacebookY = -(sharingToFacebookHeight*0.5f);
			
			sharingToFacebook.pixelInset = new Rect(sharingToFacebookX,sharingToFacebookY,
			                                        sharingToFacebookWidth,sharingToFacebookHeight);
		}
		Application.LoadLevelAsync("ver1");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnGUI () {
		
	}
}
