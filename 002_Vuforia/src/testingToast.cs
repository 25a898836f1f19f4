/*
 * Shows a short toast near the bottom of the screen for three seconds. Start loads the skin and
 * background texture from Resources, sizes the rectangles from the screen, and keeps the object
 * alive across scene loads. call sets shown, stops the timer of an earlier toast, starts a
 * three-second coroutine that clears it, and stores the text. OnGUI draws that text every frame
 * while shown is true.
 */
using UnityEngine;
using System.Collections;

public class testingToast : MonoBehaviour
{	
	Rect ToastMessageBGRect;
	Rect ToastMessageRect;
	public Rect ButtonA;
	public bool shown = false;
	public GUISkin mainMenuGUISkin;
	public string toastmessage;
 	testingToast toasttoasttoast;
	public Texture2D ToastBackground; 

	// Use this for initialization
	void Start ()
	{
		mainMenuGUISkin = Resources.Load("GUISkin/NewMainMenuGUISkin") as GUISkin;		
		// Font size follows screen size by integer division; for example, 720+1280 gives 2000/55 =
		// 36.
		mainMenuGUISkin.GetStyle("RedeemPopUpLabel").fontSize = (Screen.width + Screen.height)/55; 
		ToastBackground = Resources.Load("Misc/ToastBackground") as Texture2D;

		ToastMessageBGRect = new Rect(0, 0, 0, 0); 
		ToastMessageBGRect.height = Screen.height*0.125f;
		ToastMessageBGRect.width = Screen.width*0.80f;
		ToastMessageBGRect.x = GuiCalculator.AlignXCenter(ToastMessageBGRect.width);
	    ToastMessageBGRect.y = Screen.height*0.8f;

		ToastMessageRect = new Rect (0f, 0f, 0f, 0f);
		ToastMessageRect.height = ToastMessageBGRect.height;
		// This is slightly narrower than the 80% background and centred the same way, so the text
		// keeps a margin inside it.
		ToastMessageRect.width = Screen.width*0.77f;
		ToastMessageRect.x = GuiCalculator.AlignXCenter(ToastMessageRect.width);
		ToastMessageRect.y = ToastMessageBGRect.y;

		ButtonA = new Rect(0,0,0,0);
		ButtonA.height = Screen.height*0.07f;
		ButtonA.width = Screen.width*0.3f;
		ButtonA.x = 0;
		ButtonA.y = Screen.height*0.6f;

		shown = false;
		StartCoroutine(HideToastAfterDelay());
		DontDestroyOnLoad(this);
	}
	
	void OnGUI()
	{
		draw();
	}

	public void call(string message_call){
		shown = true;
		StopAllCoroutines();
		StartCoroutine(HideToastAfterDelay());
		toastmessage = message_call;
	}

	public void draw(){
		if (shown == true) {
			Debug.Log ("show message");
			GUI.DrawTexture(ToastMessageBGRect, ToastBackground);
			GUI.Label (ToastMessageRect, toastmessage, mainMenuGUISkin.GetStyle ("RedeemPopUpLabel"));		
		}
	}


	private IEnumerator HideToastAfterDelay()
	{
		Debug.Log ("Green");
		yield return new WaitForSeconds(3);
		shown = false;
	}
	
	void Update(){
	}
}
