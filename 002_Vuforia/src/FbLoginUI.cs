/*
 * Runs the Facebook sign-in screen as a state machine in mLoginToFB, mostly advanced from OnGUI.
 * Start begins FB.Init and lays out GUI rectangles from the screen size. OnGUI polls
 * FB.IsInitialized, draws the login button, and shows the logged-in panel once profile data
 * arrives. LoginCallback and FbAPICallback parse name, id and email into fields, and a parse
 * failure before the email is read triggers a permissions check. Continue posts those fields to a
 * remote check endpoint and opens the Redeem scene on success; a sign-out is noticed by OnGUI,
 * which returns to LOGIN and deletes the stored user-id file.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;
using Facebook.MiniJSON;

public class FbLoginUI : MonoBehaviour 
{
	/// <summary>
	/// LOADING waits for FB.Init, LOGIN shows the login button or a loading overlay, SHOW_DETAILS
	/// shows m_LoggedInPanel, and CONNECTION_ERROR shows the modal popup.
	/// </summary>
	enum LoginToFB {LOADING, LOGIN, CONNECTION_ERROR, SHOW_DETAILS};

	LoginToFB mLoginToFB;

	Rect	FBProfilePicRect;
	Rect	FBNameRect;
	Rect	FBIDRect;
	Rect	FBfirstnameRect;
	Rect	FBlastnameRect;
	Rect	FBemailRect;

	string	userFirstname;
	string	userLastname;
	string	userEmail;

	Rect	BackgroundRect;
	Rect	BackButtonRect;
	Rect	ContinueButtonRect;
	Rect	LogoutButtonRect;
	Rect	FriendsButtonRect;
	Rect	LoadingRect;
	Rect	LoadingRect1;
	Rect	PopUpBoxRect;
	Rect	PopUpLabelRect;
	Rect	PopUpOKButtonRect;
	Rect	ToastMessageRect;
	Rect 	LoginButtonRect;

	string	fbname;
	string	userID;
	
	Texture2D 		UserImg;
	public Texture2D mGreyTransparent;

	public GameObject m_LoggedInPanel;
	public Image m_UserProfileImage;
	public Text m_UsernameText;

	GUISkin mainMenuGUISkin;

	float startTime;
	float startTime2;

	/// <summary>
	/// While true, OnGUI draws the connectivity message for displayTime seconds counted from
	/// startTime, then clears the flag.
	/// </summary>
	bool displayMessage;
	float displayTime = 3.0f;
	string no_connection_toast = "No internet connectivity detected. Please reconnect and try again.";
	
	/// <summary>
	/// Draws a full-screen overlay on top of everything else; set by ContinueButtonTapped and
	/// cleared by CheckUser only on failure.
	/// </summary>
	bool LoadingShown;
	testingToast mToast;

	void Start()
	{
		mainMenuGUISkin = Resources.Load("GUISkin/NewMainMenuGUISkin") as GUISkin;
		mToast = GameObject.Find("Toast").GetComponent(typeof(testingToast)) as testingToast;

		// The state must be LOADING before the first OnGUI pass, because the move to LOGIN happens
		// there by polling FB.IsInitialized.
		mLoginToFB = LoginToFB.LOADING;
		CallFBInit ();

		// Every rectangle is computed once here from Screen.width and Screen.height, so a later
		// resolution or orientation change keeps the old layout.
		BackgroundRect = new Rect(0.0f, 0.0f, Screen.width, Screen.height);

		BackButtonRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		BackButtonRect.height = Screen.height * 0.057f;
		BackButtonRect.width = GuiCalculator.CalcWidth(mainMenuGUISkin.GetStyle("GuideBackButton").normal.background, BackButtonRect.height);
		BackButtonRect.x = Screen.width * 0.032f;
		BackButtonRect.y = (BackButtonRect.height - BackButtonRect.height) / 2.0f;

		LoadingRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		LoadingRect.height = Screen.height * 0.2f;
		LoadingRect.width = Screen.width;
		LoadingRect.x = GuiCalculator.AlignXCenter(LoadingRect.width);
		LoadingRect.y = GuiCalculator.AlignYCenter(LoadingRect.height);

		FBProfilePicRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		FBProfilePicRect.height = Screen.height * 0.15f;
		FBProfilePicRect.width = FBProfilePicRect.height;
		FBProfilePicRect.x = GuiCalculator.AlignXCenter(FBProfilePicRect.width);
		FBProfilePicRect.y = Screen.height * 0.25f;

		FBNameRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		FBNameRect.height = Screen.height * 0.05f;
		FBNameRect.width = Screen.width;
		FBNameRect.x = GuiCalculator.AlignXCenter(FBNameRect.width);
		FBNameRect.y = Screen.height * 0.425f;
		// Integer division: on a 1080x1920 screen, (1080 + 1920) / 60 = 50.
		mainMenuGUISkin.GetStyle("RedeemFBLoginLabel").fontSize = (Screen.width + Screen.height) / 60;

		FBIDRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		FBIDRect.height = Screen.height * 0.05f;
		FBIDRect.width = Screen.width;
		FBIDRect.x = GuiCalculator.AlignXCenter(FBIDRect.width);
		// Placed 2.015 picture heights below the picture's top: at 1920 high, 480 + 288 * 2.015 =
		// 1060.32.
		FBIDRect.y = FBProfilePicRect.y + FBProfilePicRect.height * 2.015f;

		FBfirstnameRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		FBfirstnameRect.height = Screen.height * 0.05f;
		FBfirstnameRect.width = Screen.width;
		FBfirstnameRect.x = GuiCalculator.AlignXCenter(FBfirstnameRect.width);
		FBfirstnameRect.y = FBIDRect.y + FBIDRect.height;

		FBlastnameRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		FBlastnameRect.height = Screen.height * 0.05f;
		FBlastnameRect.width = Screen.width;
		FBlastnameRect.x = GuiCalculator.AlignXCenter(FBlastnameRect.width);
		FBlastnameRect.y = FBfirstnameRect.y + FBIDRect.height;

		FBemailRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		FBemailRect.height = Screen.height * 0.05f;
		FBemailRect.width = Screen.width;
		FBemailRect.x = GuiCalculator.AlignXCenter(FBemailRect.width);
		FBemailRect.y = FBlastnameRect.y + FBIDRect.height;

		LoginButtonRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		LoginButtonRect.height = Screen.height * 0.06f;
		// Fixed aspect of 5.13: at 1920 high, the height is 115.2 and the width about 591.
		LoginButtonRect.width = LoginButtonRect.height * 5.13f;
		LoginButtonRect.x = GuiCalculator.AlignXCenter(LoginButtonRect.width);
		LoginButtonRect.y = Screen.height * 0.45f;

		ContinueButtonRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		ContinueButtonRect.height = Screen.height * 0.055f;
		ContinueButtonRect.width = ContinueButtonRect.height * 3.69f;
		ContinueButtonRect.x = GuiCalculator.AlignXCenter(ContinueButtonRect.width);
		ContinueButtonRect.y = Screen.height * 0.5f;
		
		FriendsButtonRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		FriendsButtonRect.height = ContinueButtonRect.height;
		FriendsButtonRect.width = ContinueButtonRect.width;
		FriendsButtonRect.x = GuiCalculator.AlignXCenter(FriendsButtonRect.width);
		// Friends and Logout stack below Continue, each a quarter button height further down: at
		// 1920 high Continue sits at y 960 with height 105.6, so Friends lands at 1092 and Logout
		// at 1224.
		FriendsButtonRect.y = ContinueButtonRect.y + ContinueButtonRect.height * 1.25f;
		
		LogoutButtonRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		LogoutButtonRect.height = FriendsButtonRect.height;
		LogoutButtonRect.width = FriendsButtonRect.width;
		LogoutButtonRect.x = GuiCalculator.AlignXCenter(LogoutButtonRect.width);
		LogoutButtonRect.y = FriendsButtonRect.y + FriendsButtonRect.height * 1.25f;

		PopUpBoxRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		PopUpBoxRect.height = Screen.height * 0.3f;
		PopUpBoxRect.width = Screen.width * 0.75f;
		PopUpBoxRect.x = GuiCalculator.AlignXCenter(PopUpBoxRect.width);
		PopUpBoxRect.y = GuiCalculator.AlignYCenter(PopUpBoxRect.height);

		// The label and OK button rectangles are relative to this popup, because GUI.Window draws
		// its content in window-local coordinates.
		PopUpLabelRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		PopUpLabelRect.height = Screen.height;
		PopUpLabelRect.width = Screen.width * 0.65f;
		PopUpLabelRect.x = Screen.width * 0.05f;
		PopUpLabelRect.y = Screen.height * 0.05f;
		// At 1080x1920, 3000 / 55 truncates to 54.
		mainMenuGUISkin.GetStyle("RedeemPopUpLabel").fontSize = (Screen.width + Screen.height) / 55;

		PopUpOKButtonRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		PopUpOKButtonRect.height = Screen.height * 0.06f;
		PopUpOKButtonRect.width = PopUpBoxRect.width * 0.56f;
		PopUpOKButtonRect.x = Screen.width * 0.17f;
		PopUpOKButtonRect.y = Screen.height * 0.2f;
		mainMenuGUISkin.GetStyle("RedeemPopUpOKButton").fontSize = (Screen.width + Screen.height) / 55;

		ToastMessageRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		ToastMessageRect.height = Screen.height * 0.08f;
		ToastMessageRect.width = Screen.width * 0.8f;
		ToastMessageRect.x = GuiCalculator.AlignXCenter(ToastMessageRect.width);
		ToastMessageRect.y = Screen.height * 0.8f;
		
		LoadingRect1 = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		LoadingRect1.height = Screen.height * 0.2f;
		LoadingRect1.width = Screen.width;
		LoadingRect1.x = GuiCalculator.AlignXCenter(LoadingRect1.width);
		// Sits just below the Logout button, so the overlay's text appears under the buttons
		// during the check request.
		LoadingRect1.y = LogoutButtonRect.y + LogoutButtonRect.height;

		mainMenuGUISkin.GetStyle("RedeemFBLoginLabel").fontSize = (Screen.width + Screen.height) / 60;
		
		displayMessage = false;
		startTime = Time.time;
	}

	/// <summary>
	/// OnGUI can run several times per frame, once per GUI event, so each one-time action below
	/// flips mLoginToFB in the same pass to avoid repeating.
	/// </summary>
	void OnGUI()
	{		
		if(mLoginToFB == LoginToFB.LOADING)
		{
			// Print Loading
			GUI.DrawTexture(BackgroundRect, mGreyTransparent);
			GUI.Label(LoadingRect, "Loading", mainMenuGUISkin.GetStyle("RedeemFBLoginLabel"));

			if (FB.IsInitialized) 
			{
				// Moving to LOGIN before issuing the request keeps later passes from sending it
				// again; if the request fails, FbAPICallback logs out and leaves the state at
				// LOGIN.
				mLoginToFB = LoginToFB.LOGIN;
				FB.API ("/me?fields=name,id,first_name,last_name,email", Facebook.HttpMethod.GET, FbAPICallback);
				StartCoroutine(UserImage());
			}

			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				mToast.call(no_connection_toast);
			}
		}

		if(mLoginToFB == LoginToFB.LOGIN)
		{
			m_LoggedInPanel.SetActive(false);

			// Logged in but still in LOGIN means the profile request is outstanding, so a loading
			// overlay replaces the login button.
			if (FB.IsLoggedIn) 
			{
				GUI.DrawTexture(BackgroundRect, mGreyTransparent);
				GUI.Label(LoadingRect, "Loading", mainMenuGUISkin.GetStyle("RedeemFBLoginLabel"));
			}
			else 
			{
				if(GUI.Button(LoginButtonRect, "", mainMenuGUISkin.GetStyle("RedeemFBLoginButton")))
				{
					// Reachability is checked before FB.Login, so an offline tap only shows the
					// toast.
					if(Application.internetReachability == NetworkReachability.NotReachable)
					{
						mToast.call(no_connection_toast);
					}
					else
					{
						CallFBLogin();
					}
				}
			}
		}

		if(mLoginToFB == LoginToFB.CONNECTION_ERROR)
		{
			NoInternetPopUp();
		}

		if(mLoginToFB == LoginToFB.SHOW_DETAILS)
		{
			m_LoggedInPanel.SetActive(true);

			// SignOutButtonTapped only calls FB.Logout; this check is what returns the screen to
			// LOGIN and removes the user-id file that LoginCallback wrote.
			if(!FB.IsLoggedIn)
			{
				mLoginToFB = LoginToFB.LOGIN;
				File.Delete(Application.persistentDataPath + "/textfile.txt");
			}
		}

		if (displayMessage) 
		{
			// Example: with startTime 10.0 and displayTime 3.0, the message draws until Time.time
			// reaches 13.0, then the flag clears.
			if(Time.time - startTime < displayTime)
			{
				GUI.DrawTexture(ToastMessageRect, mGreyTransparent);
				GUI.Label(ToastMessageRect, "No internet connectivity detected. Please reconnect and try again.", mainMenuGUISkin.GetStyle("RedeemPopUpLabel"));
			}
			else
			{
				displayMessage = false;
			}
		}
		
		// Drawn last, so the overlay covers every widget drawn earlier in this pass.
		if(LoadingShown)
		{
			// Print Loading
			GUI.DrawTexture(BackgroundRect, mGreyTransparent);
			GUI.Label(LoadingRect1, "Loading", mainMenuGUISkin.GetStyle("RedeemFBLoginLabel"));
		}
	}

	void Update()
	{
		// Escape, which the Android back button also sends, leaves for mymain from any state.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			Application.LoadLevel ("mymain");
		}
	}
	
	IEnumerator CheckUser() 
    {
		Debug.Log ("Send cydeVik API\n" + userID + "\n" + userFirstname + "\n" + userLastname + "\n" + userEmail);
		WWWForm form = new WWWForm();
		form.AddField("fb_id", userID);
		form.AddField("firstname", userFirstname);
		form.AddField("lastname", userLastname);
		form.AddField("email", userEmail);
		form.AddField("token", string.Empty);
		WWW www = new WWW("https://redeem-service.example/api/v1/check", form);
		yield return www;
		
		if (www.error == null) 
		{
			LoadingShown = true;
			Debug.Log("Send cydeVik API Ok!: " + www.data);
			Application.LoadLevel("Redeem");
		} 
		else 
		{
			Debug.Log("Send cydeVik API Error: "+ www.error);
			LoadingShown = false;
			mToast.call("An error occurred, please try again later.");
		}
    }

	public void NoInternetPopUp()
	{
		// Must be called on every OnGUI pass to stay visible; NoInternetPopUpContent draws the
		// window's inside.
		GUI.Window(0, PopUpBoxRect, NoInternetPopUpContent, "", mainMenuGUISkin.window);
	}
	
	public void NoInternetPopUpContent(int id)
	{
		GUI.Label(PopUpLabelRect, "No internet connectivity detected. Please reconnect and try again.", mainMenuGUISkin.GetStyle("RedeemPopUpLabel"));
		if(GUI.Button(PopUpOKButtonRect, "Okay", mainMenuGUISkin.GetStyle("RedeemPopUpOKButton")))
		{
			Application.LoadLevel ("mymain");
		}
	}
	
	void CallFBInit()
	{
		// OnInitComplete only logs; readiness is detected by OnGUI polling FB.IsInitialized.
		FB.Init(OnInitComplete, OnHideUnity);
	}
	
	void OnInitComplete()
	{
		Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
	}
	
	void OnHideUnity(bool isGameShown)
	{
		Debug.Log("Is game showing? " + isGameShown);
	}
	
	void CallFBLogin()
	{
		Debug.Log ("FACEBOOK CALL LOGIN 1");
		// Asks for email, which feeds the check request, and user_friends, which the Graph API
		// friends edge needs.
		FB.Login("email,user_friends", LoginCallback); 
	}
	
	void LoginCallback(FBResult result)
	{
		Debug.Log("LoginCallback");
		if (result.Error != null)
		{
			Debug.Log(result.Error);
		} else {
			Debug.Log ("LoginCallback success");
			if(FB.IsLoggedIn)
			{
				Debug.Log ("LoginCallback is logged in ");
				FB.API ("/me?fields=name,id,first_name,last_name,email", Facebook.HttpMethod.GET, FbAPICallback);
				StartCoroutine(UserImage());

				// Stores the user id in persistentDataPath/textfile.txt; OnGUI deletes it when it
				// sees the session end in SHOW_DETAILS.
				System.IO.File.WriteAllText(Application.persistentDataPath + "/textfile.txt", FB.UserId);
			}
		}
 	}


	void FbAPICallback(FBResult result)
	{
		if (result.Error != null)
		{
			Debug.Log ("FbAPICallback Error Response:" + result.Error);
			FB.Logout();
			mLoginToFB = LoginToFB.LOGIN;
			return;
		}
		
		// A non-error result while logged out means the login was cancelled, so nothing changes.
		if (!FB.IsLoggedIn) 
		{
			Debug.Log("FbAPICallback Login cancelled by Player");
			return;
		}
		
		// Cleared before parsing so the catch can tell whether the email was reached. Email is
		// read last, so a missing email, or any earlier missing field, leaves it empty and leads
		// to the permissions query.
		userEmail = string.Empty;
		
		try
		{
			var dict = Json.Deserialize(result.Text) as IDictionary;
			fbname = dict["name"].ToString();
			userID = dict["id"].ToString();
			userFirstname = dict["first_name"].ToString();
			userLastname = dict["last_name"].ToString();
			userEmail = dict["email"].ToString();
			
			// The state changes only after all five fields parse; if the label assignment then
			// fails, the catch logs out and the SHOW_DETAILS branch in OnGUI moves back to LOGIN.
			mLoginToFB = LoginToFB.SHOW_DETAILS;
			m_UsernameText.text = fbname;
		}
		catch (System.Exception e)
		{
			Debug.Log("FbAPICallback read Error: " + e.Message);
			if(userEmail == null || userEmail == string.Empty)
			{
				FB.API ("/me?fields=permissions", Facebook.HttpMethod.GET, FbPermissionAPICallback);
			}
			else
			{
				mToast.call("An error occurred, please try again later.");
				FB.Logout();
			}
		}
	}
	
	void FbPermissionAPICallback(FBResult result)
	{
		if (result.Error != null)
		{
			Debug.Log ("FbPermissionAPICallback Error Response:" + result.Error);
			// A failed permissions request only logs; the session and state stay as they are.
			return;
		}
		
		try
		{
			// Expects permissions.data as a list of permission and status entries; any other shape
			// throws into the catch, which logs out and returns to LOGIN.
			var dict = Json.Deserialize(result.Text) as IDictionary;
			var permissionsDict = dict["permissions"] as IDictionary;
			var dataDict = permissionsDict["data"] as IList;
			
			for(int i = 0;i<dataDict.Count;i++)
			{
				var permission = dataDict[i] as IDictionary;
				if(permission["permission"].ToString() == "email")
				{
					// A declined email permission logs out and opens the FbError scene; returning
					// skips the generic message below.
					if(permission["status"].ToString() == "declined")
					{
						FB.Logout();
						Application.LoadLevel("FbError");
						
						return;
					}
				}
			}
			
			// Reached when email was not declined, for example granted with no address returned,
			// so the session ends and the login button shows again.
			mToast.call("Failed to retrieve your email. This may be because your email hasn't been confirmed.");
			FB.Logout();
			mLoginToFB = LoginToFB.LOGIN;
		}
		catch (System.Exception e)
		{
			Debug.Log("FbPermissionAPICallback read Error: " + e.Message);
			mToast.call("An error occurred, please try again later.");
			FB.Logout();
			mLoginToFB = LoginToFB.LOGIN;
		}
	}
	
	// Buttons

	public void BackButtonTapped()
	{
		Application.LoadLevel("mymain");
	}
	
	public void ContinueButtonTapped()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			mToast.call(no_connection_toast);
		}
		else
		{
			// The overlay is set before the coroutine starts so it covers the screen for the whole
			// request.
			LoadingShown = true;
			StartCoroutine(CheckUser());
		}
	}

	public void FriendsButtonTapped()
	{
		Application.LoadLevel("FbFriends");
	}

	public void SignOutButtonTapped()
	{
		// Only ends the session; the SHOW_DETAILS branch in OnGUI handles the state change and
		// file cleanup.
		FB.Logout();
	}

	
	private IEnumerator UserImage()
	{
		// Needs FB.UserId from the current session; LoadImageIntoTexture resizes the 128x128
		// texture to the download, and the sprite uses that size.
		WWW www = new WWW("https://graph.facebook.com/" + FB.UserId.ToString() + "/picture?type=large");
		Texture2D profilePicture = new Texture2D(128,128, TextureFormat.RGB24,false);
		yield return www;
		
		www.LoadImageIntoTexture(profilePicture);
		m_UserProfileImage.sprite = Sprite.Create(profilePicture, new Rect(0.0f,0.0f, profilePicture.width, profilePicture.height), new Vector2 (0.0f,0.0f));
	}

}
