/*
 * Draws a prompt label and one button per entry in CountriesManager.Countries. Tapping a button
 * stores its index in CountriesManager.SelectedCountry and loads "download". Font and button sizes
 * scale with the screen width.
 */
using UnityEngine;


public class CountriesUI : MonoBehaviour {

	public bool m_Debug;
	private GUISkin mGUISkin;

	private Rect mCountryLabelRect;
	private Rect mCountryButtonRect;

	private string mCountryLabelStr = "Please select your language";

	public float m_FontSizeRatio = 0.06f;

	// Use this for initialization
	void Start () {
		mGUISkin = Resources.Load("CountriesGUISkin") as GUISkin;

		// Fonts are m_FontSizeRatio of the screen width, e.g. 0.06 on a 1080-pixel screen gives
		// 64.
		mGUISkin.button.fontSize = (int)(Screen.width*m_FontSizeRatio);
		mGUISkin.label.fontSize = (int)(Screen.width*m_FontSizeRatio);


		mCountryLabelRect = new Rect();
		mCountryLabelRect.width = Screen.width;
		mCountryLabelRect.height = Screen.height;
		mCountryLabelRect.x = 0;
		mCountryLabelRect.y = Screen.height*0.3f;

		mCountryButtonRect = new Rect();
		mCountryButtonRect.width = Screen.width*0.7f;
		mCountryButtonRect.height = GuiCalculator.CalcHeight(mGUISkin.button.normal.background, mCountryButtonRect.width);
		mCountryButtonRect.x = GuiCalculator.AlignXCenter(mCountryButtonRect.width);
		// The first button starts two label line heights below the top of the label rect.
		mCountryButtonRect.y =  mCountryLabelRect.y+mGUISkin.label.lineHeight*2;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI() {

		// In debug mode the sizes are worked out again each frame, so changes to m_FontSizeRatio
		// take effect live.
		if(m_Debug) {
			mGUISkin.button.fontSize = (int)(Screen.width*m_FontSizeRatio);
			mGUISkin.label.fontSize = (int)(Screen.width*m_FontSizeRatio);
			mCountryButtonRect.y =  mCountryLabelRect.y+mGUISkin.label.lineHeight*2;
		}

		GUI.Label(mCountryLabelRect, mCountryLabelStr, mGUISkin.label);
		for(int i=0; i<CountriesManager.Countries.Count; i++) {
			// Button i sits 1.25*i button heights below the first, leaving a gap of a quarter
			// button height, e.g. i = 2 starts 2.5 heights down.
			if(GUI.Button(new Rect(mCountryButtonRect.x, mCountryButtonRect.y+(i+(i*0.25f))*mCountryButtonRect.height, mCountryButtonRect.width, mCountryButtonRect.height), CountriesManager.Countries[i].ButtonString, mGUISkin.button)) {
				CountriesManager.SelectedCountry = i;
				Application.LoadLevel("download");
			}
		}
	}
}
