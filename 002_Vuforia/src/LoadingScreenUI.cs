/*
 * Positions up to five optional GUITextures for a loading screen against a 720 by 1280 reference
 * layout, then loads the scene named ver1. Start calls run once, and run reads the screen size,
 * derives each rect from its texture, and sets pixelInset only on references that are assigned.
 * Offsets assume each object sits at the screen centre, with y growing upward.
 */
using UnityEngine;

public class LoadingScreenUI : MonoBehaviour {

	public GUITexture titleBar;
	public GUITexture screenTitle;
	public GUITexture background;
	public GUITexture instruction;
	public GUITexture loadingBar;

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

	private float instructionX;
	private float instructionY;
	private float instructionWidth;
	private float instructionHeight;

	private float loadingBarX;
	private float loadingBarY;
	private float loadingBarWidth;
	private float loadingBarHeight;

	private float ori_width = 720;
	private float ori_height = 1280;

	// Used for creating pixelInset properties where there would be gaps between background colour and GUITextures.
	private float xOffset = 2;
	private float yOffset = 2;
	private float widthOffset = 2;

	public LoadingScreenUI()
	{

	}
	
	public void run()
	{
		screenWidth = Screen.width;
		screenHeight = Screen.height;

		// These are scale factors against the reference size, so a 1080 by 1920 screen gives 1.5
		// for both.
		xAspectRatio = screenWidth / ori_width;
		yAspectRatio = screenHeight / ori_height;

		// Title Bar
		if(titleBar != null)
		{
			titleBarWidth = screenWidth;
			// The bar spans the full screen width and keeps the texture's proportions, so a 720 by
			// 120 texture on a 1080-wide screen becomes 180 tall.
			titleBarHeight = titleBar.texture.height * (titleBarWidth / titleBar.texture.width);
			titleBarX = -screenWidth/2;
			// Putting the bottom edge at half the screen height minus the bar height pins the bar
			// to the top of the screen.
			titleBarY = (screenHeight/2) - titleBarHeight;
		}

		// Screen Name
		if(screenTitle != null)
		{
			screenTitleWidth = screenWidth;
			screenTitleHeight = screenTitle.texture.height * (screenTitleWidth/screenTitle.texture.width);
			screenTitleX = -screenWidth/2 - xOffset;
			// The title sits directly under the title bar by reusing titleBarY, which keeps its
			// last value (0 at first) when titleBar is unset.
			screenTitleY = titleBarY - screenTitleHeight;
		}

		// Instruction
		if (instruction != null) 
		{
			// The instruction scales with the vertical ratio only, and its width follows to keep
			// the texture's proportions.
			instructionHeight = instruction.texture.height * yAspectRatio;
			instructionWidth = instruction.texture.width * (instructionHeight/instruction.texture.height);

			instructionX = -(instructionWidth/2) + 20*xAspectRatio;
			instructionY = -(instructionHeight/1.75f) - 20*yAspectRatio; // Add 20 pixels below the center.
		}

		// Loading Bar
		if (loadingBar != null) 
		{
			loadingBarWidth = loadingBar.texture.width * xAspectRatio;
			loadingBarHeight = loadingBar.texture.height * (loadingBarWidth / loadingBar.texture.width);

			loadingBarX = -(loadingBarWidth/2);
			// A y of -height/2 puts the bar's bottom edge on the screen's bottom edge, and yOffset
			// moves it 2 pixels lower.
			loadingBarY = -(screenHeight/2) - yOffset;
		}

		if(titleBar != null)
			titleBar.pixelInset = new Rect(titleBarX, titleBarY, titleBarWidth + widthOffset, titleBarHeight);
		if(screenTitle != null)
			screenTitle.pixelInset = new Rect(screenTitleX, screenTitleY, screenTitleWidth + widthOffset, screenTitleHeight);

		if(background != null)
		{
			background.pixelInset = new Rect(-screenWidth/2, -screenHeight/2, screenWidth, screenHeight);
		}

		if(instruction != null)
			instruction.pixelInset = new Rect(instructionX, instructionY, instructionWidth, instructionHeight);
		if(loadingBar != null)
			loadingBar.pixelInset = new Rect(loadingBarX, loadingBarY, loadingBarWidth + widthOffset, loadingBarHeight);

		Application.LoadLevel("ver1");
	}

	// Use this for initialization
	void Start ()
	{
		run();
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
