/*
 * Drives a Facebook sign-in screen through a small state machine held in mLoginToFB and rendered
 * by OnGUI. Start initialises the Facebook SDK, computes every rect from the screen size and adds
 * a toast component to the scene's Toast object. OnGUI shows Loading until the SDK reports it is
 * initialised, then a login button, or, once logged in, fires Graph requests whose callbacks fill
 * the name, id, first name, last name and email fields while UserImage downloads the profile
 * picture. Continue posts those fields with the access token through CheckUser and opens the
 * Redeem scene on success, and the back button, Escape and the popup's button return to mymain.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Facebook.MiniJSON;

public class fblogintesting : MonoBehaviour
{
    /// <summary>
    /// OnGUI checks these states in order, and an earlier block may switch the state so that a
    /// later block runs in the same pass.
    /// </summary>
    private enum LoginToFB{
        LOADING,
        LOGIN,
        CONNECTION_ERROR,
        SHOW_DETAILS
    }

    //rects for rect
    private LoginToFB mLoginToFB;
    private Rect FBProfilePicRect;
    private Rect FBNameRect;
    private Rect FBIDRect;
    private Rect FBfirstnameRect;
    private Rect FBlastnameRect;
    private Rect FBemailRect;
    /// <summary>
    /// The Graph callbacks fill these and CheckUser sends them; until its callback arrives, each
    /// stays empty and is posted that way.
    /// </summary>
    private string userFirstname = string.Empty;
    private string userLastname = string.Empty;
    private string userEmail = string.Empty;

    private Rect BackgroundRect;
    private Rect BackButtonRect;
    private Rect ContinueButtonRect;
    private Rect LogoutButtonRect;
    private Rect LoadingRect;
    private Rect PopUpBoxRect;
    private Rect PopUpLabelRect;
    private Rect PopUpOKButtonRect;
    private Rect ToastMessageRect;
    private Rect LoginButtonRect;
    
    private string fbname = null;

    //userinfo for server
    public string userID = string.Empty;
    private Texture2D UserImg;

    //background image
    public Texture2D mBackground;
    public Texture2D mGreyTransparent;

    public GUISkin mainMenuGUISkin;

    /// <summary>
    /// startTime, displayTime and displayMessage time the bottom toast in OnGUI, which shows it
    /// while fewer than displayTime seconds have passed since startTime.
    /// </summary>
    private float startTime;
    private float startTime2;
    private bool displayMessage;
    private testingToast mToast;
    private float displayTime = 3.0f; // Tweak this to your liking.
    private string no_connection_toast = "No internet connectivity detected. Please reconnect and try again.";
    
    void Start ()
    {
        // This replaces any inspector value with the skin from Resources, and every GetStyle call
        // below and in OnGUI needs the load to succeed.
        mainMenuGUISkin = Resources.Load("GUISkin/NewMainMenuGUISkin") as GUISkin;

        //Load loading screen first for processing and avoid blank screen
        mLoginToFB = LoginToFB.LOADING;

        // Init completes asynchronously, and the state stays LOADING until OnGUI sees
        // FB.IsInitialized.
        CallFBInit();
        
        //backgroud

        BackgroundRect = new Rect(0, 0,
                                    Screen.width, Screen.height);

        //backbutton

        BackButtonRect = new Rect(0, 0,0, 0);

        BackButtonRect.height = Screen.height * 0.057f;
        BackButtonRect.width = GuiCalculator.CalcWidth(mainMenuGUISkin.GetStyle("GuideBackButton").normal.background, BackButtonRect.height);

        BackButtonRect.x = Screen.width * 0.032f;
        BackButtonRect.y = (BackButtonRect.height - BackButtonRect.height) / 2f;

        LoadingRect = new Rect(0, 0, 0, 0);

        LoadingRect.height = Screen.height * 0.2f;
        LoadingRect.width = Screen.width;

        LoadingRect.x = GuiCalculator.AlignXCenter(LoadingRect.width);
        LoadingRect.y = GuiCalculator.AlignYCenter(LoadingRect.height);
        

        FBProfilePicRect = new Rect(0, 0, 0, 0);

        FBProfilePicRect.height = Screen.height * 0.15f;
        FBProfilePicRect.width = FBProfilePicRect.height;

        FBProfilePicRect.x = GuiCalculator.AlignXCenter(FBProfilePicRect.width);
        // The profile picture is a centred square 15% of the screen height tall, with its top at a
        // quarter of the height.
        FBProfilePicRect.y = Screen.height * 0.25f;


        FBNameRect = new Rect(0, 0, 0, 0);

        FBNameRect.height = Screen.height * 0.05f;
        FBNameRect.width = Screen.width;

        FBNameRect.x = GuiCalculator.AlignXCenter(FBNameRect.width);
        FBNameRect.y = Screen.height * 0.425f;

        // The font size grows with the screen: integer division of 720 + 1280 by 60 gives 33.
        mainMenuGUISkin.GetStyle("RedeemFBLoginLabel").fontSize = (Screen.width + Screen.height) / 60;


        FBIDRect = new Rect(0, 0, 0, 0);

        FBIDRect.height = Screen.height * 0.05f;
        FBIDRect.width = Screen.width;

        FBIDRect.x = GuiCalculator.AlignXCenter(FBIDRect.width);
        // The detail rows start below the picture: on a 1280-high screen the picture is 192 tall
        // at y 320, so this row begins at about 707, and each following row is 64 lower.
        FBIDRect.y = FBProfilePicRect.y + FBProfilePicRect.height * 2.015f;


		FBfirstnameRect = new Rect(0, 0, 0, 0);

		FBfirstnameRect.height = Screen.height * 0.05f;
		FBfirstnameRect.width = Screen.width;

		FBfirstnameRect.x = GuiCalculator.AlignXCenter(FBfirstnameRect.width);
		FBfirstnameRect.y = FBIDRect.y + FBIDRect.height;

		FBlastnameRect = new Rect(0, 0, 0, 0);

		FBlastnameRect.height = Screen.height * 0.05f;
		FBlastnameRect.width = Screen.width;

		FBlastnameRect.x = GuiCalculator.AlignXCenter(FBlastnameRect.width);
		FBlastnameRect.y = FBfirstnameRect.y + FBIDRect.height;

		FBemailRect = new Rect(0, 0, 0, 0);

		FBemailRect.height = Screen.height * 0.05f;
		FBemailRect.width = Screen.width;

		FBemailRect.x = GuiCalculator.AlignXCenter(FBemailRect.width);
		FBemailRect.y = FBlastnameRect.y + FBIDRect.height;


		LoginButtonRect = new Rect(0, 0, 0, 0);

        LoginButtonRect.height = Screen.height * 0.06f;
        // The width is 5.13 times the height, so on a 1280-high screen the button is about 394 by
        // 77 pixels.
        LoginButtonRect.width = LoginButtonRect.height * 5.13f;

        LoginButtonRect.x = GuiCalculator.AlignXCenter(LoginButtonRect.width);
        LoginButtonRect.y = Screen.height * 0.45f;

        ContinueButtonRect = new Rect(0, 0, 0, 0);

        ContinueButtonRect.height = Screen.height * 0.055f;
        ContinueButtonRect.width = ContinueButtonRect.height * 3.69f;

        ContinueButtonRect.x = GuiCalculator.AlignXCenter(ContinueButtonRect.width);
        ContinueButtonRect.y = Screen.height * 0.5f;

        LogoutButtonRect = new Rect(0, 0, 0, 0);

        LogoutButtonRect.height = ContinueButtonRect.height;
        LogoutButtonRect.width = ContinueButtonRect.width;
        LogoutButtonRect.x = GuiCalculator.AlignXCenter(LogoutButtonRect.width);
        // The logout button shares the continue button's size and sits half a button height below
        // it.
        LogoutButtonRect.y = ContinueButtonRect.y + ContinueButtonRect.height * 1.5f;

        PopUpBoxRect = new Rect(0, 0, 0, 0);

        PopUpBoxRect.height = Screen.height * 0.3f;
        PopUpBoxRect.width = Screen.width * 0.75f;

        PopUpBoxRect.x = GuiCalculator.AlignXCenter(PopUpBoxRect.width);
        PopUpBoxRect.y = GuiCalculator.AlignYCenter(PopUpBoxRect.height);

        PopUpLabelRect = new Rect(0, 0, 0, 0);

        // The label and OK button are drawn inside the window function, so these rects are
        // relative to the popup box rather than the screen.
        PopUpLabelRect.height = Screen.height/1;
        PopUpLabelRect.width = Screen.width * 0.65f;

        PopUpLabelRect.x = Screen.width * 0.05f;
        PopUpLabelRect.y = Screen.height * 0.05f;

        mainMenuGUISkin.GetStyle("RedeemPopUpLabel").fontSize = (Screen.width + Screen.height) / 55;

        PopUpOKButtonRect = new Rect(0, 0, 0, 0);

        PopUpOKButtonRect.height = Screen.height * 0.06f;
        PopUpOKButtonRect.width = PopUpBoxRect.width * 0.56f;

        PopUpOKButtonRect.x = Screen.width * 0.17f;
        PopUpOKButtonRect.y = Screen.height * 0.2f;

        mainMenuGUISkin.GetStyle("RedeemPopUpOKButton").fontSize = (Screen.width + Screen.height) / 55;

        ToastMessageRect = new Rect(0, 0, 0, 0);

        ToastMessageRect.height = Screen.height * 0.08f;
        ToastMessageRect.width = Screen.width * 0.80f;

        ToastMessageRect.x = GuiCalculator.AlignXCenter(ToastMessageRect.width);
        ToastMessageRect.y = Screen.height * 0.8f;



        displayMessage = false;
        startTime = Time.time;

        // A GameObject named Toast must exist in the scene, because Find returns null otherwise
        // and AddComponent then throws.
        GameObject go = GameObject.Find("Toast");
        //anything added to the gameobject is same as in anywhere else (C# and UnityScripting)
        mToast = go.AddComponent<testingToast>();
        mToast = (testingToast) go.GetComponent(typeof(testingToast));

    }
    
    /// <summary>
    /// Unity calls this for every GUI event, several times a frame, and the background and back
    /// button draw first so the state's content overlays them.
    /// </summary>
    void OnGUI ()
    {

        //draw background
        GUI.DrawTexture(BackgroundRect, mBackground);

        //back button
        if(GUI.Button(BackButtonRect,string.Empty,mainMenuGUISkin.GetStyle("GuideBackButton")))
        {
            Application.LoadLevel("mymain");
        }


        //loadign until fb prog initalized
        if (mLoginToFB == LoginToFB.LOADING)
        {
            Debug.Log("bababa LOADING enum");

            GUI.DrawTexture(BackgroundRect, mGreyTransparent);
            GUI.Label(LoadingRect, "Loading", mainMenuGUISkin.GetStyle("RedeemFBLoginLabel"));

            // The state advances here, and because the blocks below are separate ifs, the LOGIN
            // block runs in this same pass.
            if (FB.IsInitialized)
            {
                mLoginToFB = LoginToFB.LOGIN;
            }

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log ("no connection");

                // While the state is LOADING and the device is offline, the toast is called on
                // every GUI event.
                mToast.call(no_connection_toast);
                Debug.Log("no connection when come in 2");

            }
                  

           
        }

      
        //displaying facebook and login button
        if (mLoginToFB == LoginToFB.LOGIN)
        {
            // An existing session skips the button: the five profile requests and the picture
            // download are sent, and switching to SHOW_DETAILS keeps them from being sent again on
            // the next event.
            if (FB.IsLoggedIn)
            {
                Debug.Log("bababa is logged in ");

                FB.API("/me?fields=name", Facebook.HttpMethod.GET, LoginCallbackName);
                FB.API("/me?fields=id", Facebook.HttpMethod.GET, LoginCallbackId);
				FB.API("/me?fields=first_name", Facebook.HttpMethod.GET, LoginCallbackFirstname);
				FB.API("/me?fields=last_name", Facebook.HttpMethod.GET, LoginCallbackLastname);
				FB.API("/me?fields=email", Facebook.HttpMethod.GET, LoginCallbackEmail);
                StartCoroutine(UserImage());

                Debug.Log("bababa is logged in 2");

                mLoginToFB = LoginToFB.SHOW_DETAILS;

                Debug.Log("bababa is logged in 3");
                
            }
            else
            {
                Debug.Log("bababa is not logged in");

                if(GUI.Button(LoginButtonRect,string.Empty,mainMenuGUISkin.GetStyle("RedeemFBLoginButton")))
                {
                    Debug.Log("bababa display login button");


                    // Connectivity is checked before login, so an offline tap only shows the
                    // toast.
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        Debug.Log ("no connection login button");
                        mToast.call(no_connection_toast);

                    }

                    else
                    {

                        CallFBLogin();
                    }


                }
            }
        }

        //pop up for no internet

        if (mLoginToFB == LoginToFB.CONNECTION_ERROR)
        {
            NoInternetPopUp();
        }

        
       //displaying name or smth when logged in

        if (mLoginToFB == LoginToFB.SHOW_DETAILS)
        {
            // UserImg and fbname stay null until UserImage and LoginCallbackName complete, and
            // concatenating the null name gives just "Login as ".
            GUI.DrawTexture(FBProfilePicRect, UserImg);
            GUI.Label(FBNameRect, "Login as " + fbname, mainMenuGUISkin.GetStyle("RedeemFBLoginLabel"));

            if (GUI.Button(ContinueButtonRect, string.Empty, mainMenuGUISkin.GetStyle("RedeemContinueButton")))
            {
                // CheckUser posts whatever fields have arrived at the moment of the click.
                StartCoroutine(CheckUser());
            }

            if (GUI.Button(LogoutButtonRect, string.Empty, mainMenuGUISkin.GetStyle("RedeemFBLogoutButton")))
            {
                FB.Logout();
            }

            // After logout, or any lost session, the state returns to LOGIN and the stored id file
            // is removed; File.Delete does nothing when the file is absent.
            if (FB.IsLoggedIn == false)
            {
                mLoginToFB = LoginToFB.LOGIN;
                File.Delete(Application.persistentDataPath + "/textfile.txt");


            }




        }

        // The toast shows for displayTime seconds after startTime, up to 3 seconds here, then
        // displayMessage is cleared so it stops.
        if (displayMessage)
        {
            if (Time.time - startTime < displayTime)
            {

                GUI.DrawTexture(ToastMessageRect, mGreyTransparent);
                GUI.Label(ToastMessageRect, "No internet connectivity detected. Please reconnect and try again.", mainMenuGUISkin.GetStyle("RedeemPopUpLabel"));
            }
            else
            {
                displayMessage = false;
            }
        }
    }

    void Update()
    {
        // On Android the back key arrives as Escape, so both lead to mymain.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.LoadLevel("mymain");
        }
    }

    /// <summary>
    /// Posts the user's id, names, email and access token as a form to the check endpoint. With no
    /// error it loads Redeem; otherwise it only logs and the screen stays. The response body is
    /// only logged.
    /// </summary>
    IEnumerator CheckUser(){

        WWWForm form = new WWWForm ();
		form.AddField ("fb_id",userID);
		form.AddField ("firstname",userFirstname);
		form.AddField ("lastname",userLastname);
		form.AddField ("email",userEmail);
		form.AddField ("token", FB.AccessToken);
		WWW www = new WWW ("https://api.example/api/v1/check", form);
		yield return www;
		if(www.error == null) {     
			Debug.Log ("WWW Ok!: " + www.data);

			Application.LoadLevel("Redeem");
		} else {
			Debug.Log ("WWW Error: "+ www.error);
		}

	}

    public void NoInternetPopUp()
    {
        // The window has id 0 and NoInternetPopUpContent draws its contents, so it stays visible
        // only while this is called on each OnGUI pass.
        GUI.Window(0, PopUpBoxRect, NoInternetPopUpContent, string.Empty, mainMenuGUISkin.window);
    }

    public void NoInternetPopUpContent(int id)
    {

        GUI.Label(PopUpLabelRect, "No internet connectivity detected. Please reconnect and try again.", mainMenuGUISkin.GetStyle("RedeemPopUpLabel"));

        if (GUI.Button(PopUpOKButtonRect,"Okay",mainMenuGUISkin.GetStyle("RedeemPopUpOKButton")))
        {
            Application.LoadLevel("mymain");
        }
    }

    private void CallFBInit()
    {
        // OnInitComplete and OnHideUnity only log, and progress is detected by polling
        // FB.IsInitialized in OnGUI.
        FB.Init(OnInitComplete, OnHideUnity, null);
    }

    private void OnInitComplete()
    {
        Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
    }

    private void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
    }

    private void CallFBLogin()
    {
        // Requests the email permission, whose field LoginCallbackEmail later reads.
        FB.Login("email", LoginCallback);
    }

    /// <summary>
    /// Errors and cancelled logins are only logged, leaving the state at LOGIN so the button stays.
    /// On success it issues the same profile requests as OnGUI, stores FB.UserId in textfile.txt
    /// under persistentDataPath (overwriting any earlier id), and switches to SHOW_DETAILS.
    /// </summary>
    void LoginCallback(FBResult result)
    {
        Debug.Log("lalala logincallback");
        if (result.Error != null)
        {
            Debug.Log(result.Error);
            Debug.Log("lalala Wallipop: Opps! Could not login to Facebook!");
        }
            
        else
        {
            Debug.Log("bababa User login success");

            if (!FB.IsLoggedIn)
            {
                Debug.Log("bababa callback is not logged in ");
                
            }

            else
            {
                Debug.Log("bababa callback is logged in ");

                FB.API("/me?fields=name", Facebook.HttpMethod.GET, LoginCallbackName);
                FB.API("/me?fields=id", Facebook.HttpMethod.GET, LoginCallbackId);
				FB.API("/me?fields=first_name", Facebook.HttpMethod.GET, LoginCallbackFirstname);
				FB.API("/me?fields=last_name", Facebook.HttpMethod.GET, LoginCallbackLastname);
				FB.API("/me?fields=email", Facebook.HttpMethod.GET, LoginCallbackEmail);

                //captures the user's picture url
                StartCoroutine(UserImage());

                Debug.Log("bababa callback writing textfile ");
                
                //sets id to texgfile
                File.WriteAllText(Application.persistentDataPath + "/textfile.txt", FB.UserId);

                Debug.Log("bababa callback show details 1");

                mLoginToFB = LoginToFB.SHOW_DETAILS;

                Debug.Log("bababa callback show details 2");
            }
            
        }
        

    }
    /// <summary>
    /// Each profile callback follows the same pattern: it logs on an error or when not logged in,
    /// and otherwise parses the JSON body and copies one key into a field. Nothing waits for these
    /// callbacks, so Continue can run CheckUser before some of them have set their field.
    /// </summary>
    void LoginCallbackName(FBResult result)
    {
        

        if (result.Error != null)
        {
            Debug.Log("lalala Error Response:" + result.Error);
        }

        else if (!FB.IsLoggedIn)
        {
            Debug.Log("lalala Login cancelled by Player");
        }

        else
        {
            
            IDictionary dict1 = Json.Deserialize(result.Text) as IDictionary;

            fbname = dict1["name"].ToString();

            
        }

    }

    void LoginCallbackId(FBResult result)
    {

        Debug.Log ("lalalala retrieve user id");
        if (result.Error != null)
        {
            Debug.Log("lalalala Error Response:" + result.Error);
        }

        else if (!FB.IsLoggedIn)
        {
            Debug.Log("lalalala Login cancelled by Player");
        }

        else
        {
            Debug.Log ("lalalala retrieve user id 2");
            IDictionary dict1 = Json.Deserialize(result.Text) as IDictionary;


            userID = dict1["id"].ToString();

            Debug.Log ("lalalala retrieve user id 3" + userID);
        }

    }

	void LoginCallbackFirstname(FBResult result)
	{
		if (result.Error != null)
		{
			Debug.Log("lalalala Error Response:" + result.Error);
		}

		else if (!FB.IsLoggedIn)
		{
			Debug.Log("lalalala Login cancelled by Player");
		}

		else
		{

			IDictionary dict1 = Json.Deserialize(result.Text) as IDictionary;


			userFirstname = dict1["first_name"].ToString();

		}
	}

	void LoginCallbackLastname(FBResult result)
	{
		if (result.Error != null)
		{
			Debug.Log("lalalala Error Response:" + result.Error);
		}

		else if (!FB.IsLoggedIn)
		{
			Debug.Log("lalalala Login cancelled by Player");
		}

		else
		{

			IDictionary dict1 = Json.Deserialize(result.Text) as IDictionary;


			userLastname = dict1["last_name"].ToString();

		}
	}

	void LoginCallbackEmail(FBResult result)
	{
		if (result.Error != null)
		{
			Debug.Log("lalalala Error Response:" + result.Error);
		}

		else if (!FB.IsLoggedIn)
		{
			Debug.Log("lalalala Login cancelled by Player");
		}

		else
		{

			IDictionary dict1 = Json.Deserialize(result.Text) as IDictionary;


			// The ?? turns a missing email key, which the IDictionary indexer returns as null,
			// into an empty string, whereas the other callbacks call ToString directly.
			userEmail = (dict1["email"] ?? string.Empty).ToString();

		}
	}



    IEnumerator UserImage()
    {
        // The Graph picture URL is built from FB.UserId, so this coroutine must start only when
        // logged in, and both callers check FB.IsLoggedIn first.
        WWW www = new WWW("https://graph.facebook.com/" + FB.UserId.ToString() + "/picture?type=large");
        Texture2D profilePicture = new Texture2D(128, 128, TextureFormat.DXT1, false);
        yield return www;
        // LoadImageIntoTexture replaces the 128 by 128 placeholder's contents and size with the
        // downloaded image before the texture becomes UserImg.
        www.LoadImageIntoTexture(profilePicture);
        UserImg = profilePicture;

    }
     
    

}
