/*
 * Shows a rotating texture with a percentage label in the centre of the screen while the component
 * is enabled. Awake stores the component in a static field, and OnApplicationPause stores it again
 * on resume. Start works out the layout rectangles from the screen size once. Other code calls
 * Enable/Disable to switch drawing on and off and UpdatePercentage to change the label, and OnGUI
 * reads that shared state every GUI pass.
 */
using UnityEngine;

public class ConnectingText : MonoBehaviour {

	public Texture2D m_ConnectingTexture;
	public GUIStyle m_ConnectingTextStyle;

	private Rect mConnectingTextureRect;
	private Rect mConnectingTextRect;
	/// <summary>
	/// Label drawn over the texture; it keeps this initial text until UpdatePercentage replaces it.
	/// </summary>
	private string mConnectingTextString = "888%";
	private string mConnectingString = "Connecting";

	private bool mIsNoConnection;
	public bool m_IsEnabled;

	private string mPercentage;

	private GUISkin mGUISkin;

	private float windowX;
	private float windowY;
	private float windowWidth;
	private float windowHeight;
	
	private GUIStyle textStyle;
	private float textX;
	private float textY;
	private float textWidth;
	private float textHeight;
	
	private GUIStyle text2Style;
	private float text2X;
	private float text2Y;
	private float text2Width;
	private float text2Height;
	
	private float textPercentageX;
	private float textPercentageY;
	private float textPercentageWidth;
	private float textPercentageHeight;

	private float connectingTextureX;
	private float connectingTextureY;
	private float connectingTextureWidth;
	private float connectingTextureHeight;

	/// <summary>
	/// Holds the most recent component to run Awake or to resume from pause, so later instances
	/// overwrite earlier ones.
	/// </summary>
	public static ConnectingText instance;
	void Awake()
	{
		instance = this;
	}

	public void Enable()
	{
		m_IsEnabled = true;
	}

	public void Disable()
	{
		m_IsEnabled = false;
	}

	public bool IsConnecting()
	{
		return m_IsEnabled;
	}

	public string GetPercentage()
	{
		return mPercentage;
	}

	Rect rect1;
	Rect rect2;
	Rect rect3;
	public Rect GetRect1()
	{
		return rect1;
	}
	public Rect GetRect2()
	{
		return rect2;
	}
	public Rect GetRect3()
	{
		return rect3;
	}
	void Start () {
		m_IsEnabled = false;
		mIsNoConnection = false;
		mGUISkin = Resources.Load("GUISkin/UserInterfaceSkin") as GUISkin;
		
		windowWidth = Screen.width/2;
		windowHeight = windowWidth/5;
		
		windowX = Screen.width/2 - windowWidth/2;
		windowY = Screen.height/2 - windowHeight/2;

		mConnectingTextureRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		// The texture is a square one third of the screen width, e.g. a 1080-pixel-wide screen
		// gives a 360 x 360 rect, then positioned from that size by the GuiCalculator helpers.
		mConnectingTextureRect.width = Screen.width/3f;
		mConnectingTextureRect.height = mConnectingTextureRect.width;
		mConnectingTextureRect.x = GuiCalculator.AlignXCenter(mConnectingTextureRect.width);
		mConnectingTextureRect.y = GuiCalculator.AlignYCenter(mConnectingTextureRect.height);

		textWidth = connectingTextureWidth;
		textHeight = textWidth;
		
		textX = Screen.width/2;
		textY = Screen.height/2 - 5;
		
		text2Style = new GUIStyle();
		text2Style.fontSize = 20;
		text2Style.normal.textColor = Color.white;
		
		Vector2 textSize = text2Style.CalcSize(new GUIContent(mConnectingString));
		text2Width = textSize.x;
		text2Height = textSize.x;
		
		text2X = Screen.width/2 - textSize.x/2.2f;
		text2Y = Screen.height/2 + textSize.y/2;
		
		textSize = text2Style.CalcSize(new GUIContent("%"));
		textPercentageWidth = textSize.x;
		textPercentageHeight = textSize.x;
		
		textPercentageX = Screen.width/2  - textSize.x/2.25f;
		textPercentageY = Screen.height/2 + textSize.y/2;
		

		mConnectingTextRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		mConnectingTextRect.width = Screen.width*0.33f;
		mConnectingTextRect.height = mConnectingTextRect.width;
		mConnectingTextRect.x = GuiCalculator.AlignXCenter(mConnectingTextRect.width);
		mConnectingTextRect.y = GuiCalculator.AlignYCenter(mConnectingTextRect.height);
		// Font size is 20% of the texture side and truncated to int, e.g. a 360-pixel texture
		// gives 72.
		m_ConnectingTextStyle.fontSize = (int)(mConnectingTextureRect.width * 0.2f);

		rect1 = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		rect2 = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		rect3 = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnGUI() {
		

		if(m_IsEnabled) {
			// The matrix is saved before the rotation so that only the texture is rotated; the
			// label below is drawn after the restore and stays upright.
			Matrix4x4 matrixBackup = GUI.matrix;
			// Time.frameCount/3 is integer division, so the angle jumps 45 degrees every three
			// frames: frames 0-2 give 0, frames 3-5 give 45, frames 6-8 give 90.
			float angle = Time.frameCount/3 * 45;
			GUIUtility.RotateAroundPivot(angle,mConnectingTextureRect.center);
			GUI.DrawTexture(mConnectingTextureRect, m_ConnectingTexture);
			GUI.matrix = matrixBackup;
			GUI.Label(mConnectingTextureRect, mConnectingTextString, m_ConnectingTextStyle);
		}
	}
	
	/// <summary>
	/// On resume (pause is false) the static instance points back at this component.
	/// </summary>
	void OnApplicationPause(bool pause) {
		if(!pause) {
			instance = this;
		}
	}

	/// <summary>
	/// Both strings use the default float formatting, e.g. 42.5f gives "42.5" and "42.5%".
	/// </summary>
	public void UpdatePercentage(float percentage) {
		mPercentage = percentage.ToString();
		mConnectingTextString = percentage.ToString()+"%";
	}
	
	public void SetNoConnection(bool isNoConnection) {
	}
	
	/// <summary>
	/// Window callback that centres mPercentage horizontally inside a windowWidth x windowHeight
	/// area, shifting it left by two thirds of its measured width; it needs mGUISkin from Start.
	/// </summary>
	void DrawWindowContent(int id) {
		Vector2 textSize = mGUISkin.label.CalcSize(new GUIContent(mPercentage));
		GUI.Label(new Rect(windowWidth/2-textSize.x/1.5f,windowHeight/2-textSize.y/2, windowWidth, windowHeight), mPercentage, mGUISkin.label);
	}
}
