/*
 * Draws a centered "Downloading" label above a spinner texture that turns in fixed steps. Start
 * sizes both from the screen width.
 */
using UnityEngine;

public class DownloadUI : MonoBehaviour 
{
	public float m_FontSizeRatio = 0.06f;

	public Texture m_Spinner;
	
	private GUISkin mGUISkin = null;

	private Rect mSpinnerRect;

	private string mDownloadingLabelStr = "Downloading";
	private Rect mDownloadingLabelRect;


	// Use this for initialization
	void Start () 
	{	
		mGUISkin = Resources.Load("CountriesGUISkin") as GUISkin;
		mGUISkin.button.fontSize = (int)(Screen.width * m_FontSizeRatio);

		mSpinnerRect = new Rect();

		// The spinner is a square 15% of the screen width, for example 162 pixels on a 1080-wide
		// screen. The label sits two label line heights above it.
		mSpinnerRect.width = Screen.width * 0.15f;
		mSpinnerRect.height = mSpinnerRect.width;
		mSpinnerRect.x = GuiCalculator.AlignXCenter(mSpinnerRect.width);
		mSpinnerRect.y = GuiCalculator.AlignYCenter(mSpinnerRect.height);



		mGUISkin.label.fontSize = (int)(Screen.width * m_FontSizeRatio);

		mDownloadingLabelRect = new Rect();

		mDownloadingLabelRect.width = Screen.width;
		mDownloadingLabelRect.height = Screen.height;
		mDownloadingLabelRect.x = 0;
		mDownloadingLabelRect.y = mSpinnerRect.y - (mGUISkin.label.lineHeight*2);	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnGUI()
	{
		GUI.Label(mDownloadingLabelRect, mDownloadingLabelStr, mGUISkin.label);

		Matrix4x4 matrixBackup = GUI.matrix;

		// Integer division makes the angle step 30 degrees every 4 frames: frame 9 gives 9/4 = 2,
		// so 60 degrees.
		float rotatingAngle = Time.frameCount/4 * 30;

		GUIUtility.RotateAroundPivot(rotatingAngle, mSpinnerRect.center);
		
		GUI.DrawTexture(mSpinnerRect, m_Spinner);

		// Restoring the saved matrix keeps GUI drawn after this call from being rotated.
		GUI.matrix = matrixBackup;
	}
}
