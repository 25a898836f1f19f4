/*
 * Shows a centred spinning texture with the label "Initializing" above it. Sizes are computed from
 * the screen in Start, and both items are drawn every frame in OnGUI.
 */
using UnityEngine;

public class InitializeUI : MonoBehaviour {

	/// <summary>
	/// GUISkin that provides a similar look to the main menu.
	/// </summary>
	private GUISkin mGUISkin;
	
	/// <summary>
	/// The loading label. Displays "Initializing" when bundles are being initialized.
	/// </summary>
	private string mLoadingLabelStr = "Initializing";	
	
	/// <summary>
	/// Loading spinner texture.
	/// </summary>
	public Texture m_Spinner;	
	
	/// <summary>
	/// Loading spinner rectangle placement.
	/// </summary>
	private Rect mSpinnerRect;
	
	/// <summary>
	/// Loading label rectangle placement.
	/// </summary>
	private Rect mLoadingLabelRect;
	
	/// <summary>
	/// Font size ratio compared to the screen width.
	/// </summary>
	public float m_FontSizeRatio = 0.06f;
	
	
	void Start () {
		mGUISkin = Resources.Load("CountriesGUISkin") as GUISkin;
		// Font size scales with screen width: a screen 1080 pixels wide times 0.06 gives 64.8,
		// which is truncated to 64.
		mGUISkin.button.fontSize = (int)(Screen.width * m_FontSizeRatio);
		mGUISkin.label.fontSize = (int)(Screen.width * m_FontSizeRatio);
		
		mSpinnerRect = new Rect();
		mSpinnerRect.width = Screen.width * 0.15f;
		mSpinnerRect.height = mSpinnerRect.width;

		mSpinnerRect.x = GuiCalculator.AlignXCenter( mSpinnerRect.width );
		mSpinnerRect.y = GuiCalculator.AlignYCenter( mSpinnerRect.height );
		
		mLoadingLabelRect = new Rect();
		mLoadingLabelRect.width = Screen.width;
		mLoadingLabelRect.height = Screen.height;
		mLoadingLabelRect.x = 0;
		// Starts the label rectangle two skin line heights above the spinner's top edge.
		mLoadingLabelRect.y = mSpinnerRect.y - mGUISkin.label.lineHeight*2;
	}
	
	
	void Update () {
	
	}
	
	void OnGUI(){
		GUI.Label(mLoadingLabelRect, mLoadingLabelStr, mGUISkin.label);
		Matrix4x4 savedMatrix = GUI.matrix;
		// Integer division makes the spinner step 30 degrees every 4 frames: frame 10 gives 10 / 4
		// = 2, so 60 degrees.
		float angle = Time.frameCount / 4 * 30;
		GUIUtility.RotateAroundPivot( angle, mSpinnerRect.center ) ;
		GUI.DrawTexture(mSpinnerRect, m_Spinner );
		// Restoring the matrix keeps the rotation from affecting any GUI drawn after this.
		GUI.matrix = savedMatrix;
	}
}
