/*
 * Lays out a no-connection screen from optional GUITextures scaled against a 720 by 1280
 * reference, and draws an information string with the immediate-mode GUI. Start computes each
 * element's rect and assigns its pixelInset at once, using offsets from the screen centre with y
 * growing upward. The text is measured in Start but drawn in OnGUI, whose coordinates start at the
 * top-left with y growing downward, so its position is worked out in that other frame. Later
 * elements read earlier results: the screen title and back button sit under titleBarY, and the
 * email button and text are placed relative to logoY.
 */
using UnityEngine;

public class NoConnectionScreenUI : MonoBehaviour {

	public GUITexture titleBar;
	public GUITexture screenTitle;
	public GUITexture background;
	public GUITexture logo;
	public string informationText;
	public GUITexture emailButton;
	public GUITexture backButton;

	private float screenWidth;
	private float screenHeight;
	private float xAspectRatio;
	private float yAspectRatio;

	private float titleBarX;
	private float titleBarY;
	private float titleBarWidth;
	private float titleBarHeight;

	private float screenTitleX;
	private float screenTitleY;
	private float screenTitleWidth;
	private float screenTitleHeight;

	private float logoX;
	private float logoY;
	private float logoWidth;
	private float logoHeight;

	private float emailButtonX;
	private float emailButtonY;
	private float emailButtonWidth;
	private float emailButtonHeight;

	private GUIStyle informationTextStyle;
	private float informationTextX;
	private float informationTextY;
	private float informationTextWidth;
	private float informationTextHeight;

	private float backButtonX;
	private float backButtonY;
	private float backButtonWidth;
	private float backButtonHeight;

	private float ori_width = 720;
	private float ori_height = 1280;

	// Used for creating pixelInset properties where there would be gaps between background colour and GUITextures.
	private float xOffset = 2;
	private float yOffset = 2;
	private float widthOffset = 4;
	private float heightOffset = 2;

	// Use this for initialization
	void Start ()
	{
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		
		xAspectRatio = screenWidth / ori_width;
		yAspectRatio = screenHeight / ori_height;



		// Title Bar
		if(titleBar != null)
		{
			titleBarWidth = screenWidth;
			titleBarHeight = titleBar.texture.height * (titleBarWidth / titleBar.texture.width);
			titleBarX = -screenWidth/2;
			titleBarY = (screenHeight/2) - titleBarHeight;

			titleBar.pixelInset = new Rect(titleBarX, titleBarY, titleBarWidth + widthOffset, titleBarHeight);

		}
		
		// Screen Name
		if(screenTitle != null)
		{
			// The width includes widthOffset before the height is derived from it, so the title
			// grows slightly in both directions.
			screenTitleWidth = screenWidth + widthOffset;
			screenTitleHeight = screenTitle.texture.height * (screenTitleWidth/screenTitle.texture.width);
			screenTitleX = -screenWidth/2 - xOffset;
			screenTitleY = titleBarY - screenTitleHeight;

			screenTitle.pixelInset = new Rect(screenTitleX, screenTitleY, screenTitleWidth, screenTitleHeight);
		}

		if(background != null)
		{
			background.pixelInset = new Rect(-screenWidth / 2, -screenHeight / 2, screenWidth, screenHeight);
		}

		// Logo
		if(logo != null)
		{
			logoHeight = logo.texture.height * yAspectRatio;
			logoWidth = logo.texture.width * (logoHeight/logo.texture.height);
			
			logoX = -(logoWidth/2);
			// The logo's bottom edge sits at the vertical centre, so the logo fills the space just
			// above the centre.
			logoY = 0;

			logo.pixelInset = new Rect(logoX, logoY, logoWidth, logoHeight);
		}

		if(informationText != null)
		{
			// A fresh default style is used only to measure the text's width and height in pixels.
			informationTextStyle = new GUIStyle();

			Vector2 textSize = informationTextStyle.CalcSize(new GUIContent(informationText));

			informationTextWidth = textSize.x;
			informationTextHeight = textSize.y;

			informationTextX = (screenWidth/2) - (informationTextWidth/2) ;
			// In top-down GUI coordinates this puts the text two text heights below the centre: on
			// a 1280-high screen with 20-pixel text, y is 640 - 0 + 40 = 680.
			informationTextY = (screenHeight/2) - logoY + informationTextHeight*2 ;
		}
		
		// Email Button
		if(emailButton != null)
		{
			emailButtonHeight = emailButton.texture.height * yAspectRatio;
			emailButtonWidth = emailButton.texture.width * (emailButtonHeight/emailButton.texture.height);
			
			emailButtonX = -(emailButtonWidth/2);
			// With its bottom edge 1.5 heights below the centre, the button's top edge is half a
			// button height below the logo.
			emailButtonY = logoY - (emailButtonHeight*1.5f);

			emailButton.pixelInset = new Rect(emailButtonX, emailButtonY, emailButtonWidth, emailButtonHeight);
		}

		// Back Button
		if(backButton != null)
		{
			backButtonWidth = backButton.texture.width * xAspectRatio;
			backButtonHeight = backButton.texture.height * (backButtonWidth/backButton.texture.width);

			// A right-aligned x of half the width minus the button width puts the button's right
			// edge on the screen edge, directly under the title bar.
			backButtonX = (screenWidth/2) - backButtonWidth;
			backButtonY = titleBarY - backButtonHeight;

			backButton.pixelInset = new Rect(backButtonX, backButtonY, backButtonWidth, backButtonHeight);
		}
	}

	void OnGUI()
	{
		// Do here to properly display.
		GUI.Label(new Rect(informationTextX, informationTextY, informationTextWidth*2, informationTextHeight*2), informationText);
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
