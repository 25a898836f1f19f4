/*
 * Shows a rotating banner strip through a GUITexture. Start sizes the strip, builds the JSON
 * address from FileManager and starts a download chain. DownloadJSON fetches the list and turns
 * each entry into an AdsBannerClass, then DownloadImage fetches the images one at a time in array
 * order. The first image to arrive is shown at once and starts the ChangeBannerTexture timer,
 * which moves on to banners that have downloaded and wraps back to the first. Update opens the
 * shown banner's target URL when it is tapped.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class AdsBanner : MonoBehaviour
{
    private JSONArray mAdsBannerArray;
    /// <summary>
    /// Null until the JSON parses with at least one entry; Update treats null as "no banners yet".
    /// </summary>
    private AdsBannerClass[] AdsBanners;
    private int mCurrentAdsBannerIndex;
    /// <summary>
    /// Index of the image now being fetched. It only advances after a success, so every banner
    /// below it is already downloaded.
    /// </summary>
    private int mDownloadIndex;

    private float textureX;
    private float textureY;
    private float textureWidth;
    /// <summary>
    /// Static, so other code can read the strip height. It is 3/20 of the screen width; for
    /// example, a width of 1080 gives 162.
    /// </summary>
    public static float textureHeight;

    // Json values to test offline
    private string jsonstr0 = "{\"ads_array\": [ ]}";
    private string jsonstr1 = "{\"ads_array\": [ { \"id\": 1,   \"imageURL\": \"http://www.joomlaworks.net/images/demos/galleries/abstract/1.jpg\",  \"targetURL\": \"https://www.google.com.my\"  } ]}";
    private string jsonstr2 = "{\"ads_array\": [ { \"id\": 1,   \"imageURL\": \"http://www.joomlaworks.net/images/demos/galleries/abstract/1.jpg\",  \"targetURL\": \"https://www.google.com.my\"  }, {   \"id\": 2, \"imageURL\": \"http://www.joomlaworks.net/images/demos/galleries/abstract/2.jpg\",   \"targetURL\": \"https://www.google.com.my\" } ]}";
    private string jsonstr3 = "{\"ads_array\": [ { \"id\": 3,   \"imageURL\": \"http://www.joomlaworks.net/images/demos/galleries/abstract/1.jpg\",  \"targetURL\": \"https://www.google.com.my\"  }, {   \"id\": 2, \"imageURL\": \"http://www.joomlaworks.net/images/demos/galleries/abstract/2.jpg\",   \"targetURL\": \"https://www.google.com.my\" }, {   \"id\": 3, \"imageURL\": \"http://www.joomlaworks.net/images/demos/galleries/abstract/3.jpg\",   \"targetURL\": \"https://www.google.com.my\" } ]}";

    // This should store the JSON URL for downloading
    private string mAdsJsonURL = "http://ads.example/All_Videos/ads_banners/ads_banners.json";

    //Set the rate to change the banner
    private float mBannerChangeRate = 5.0f;

	// Use this for initialization
	void Awake ()
    {
        // The inset is shifted left and down by half the screen, so with the object at the screen
        // centre the strip sits on the bottom edge. Screen.width / 2 is integer division; for
        // example, a width of 1081 gives -540.
        textureWidth = (float)Screen.width;
        textureHeight = textureWidth * 3.0f / 20.0f;
        textureX = -Screen.width / 2;
        textureY = -Screen.height / 2;
    }

    void Start ()
    {
        mAdsJsonURL = FileManager.AppendPathString(FileManager.AdsJSONURL, FileManager.AdsJSONFileName);

        textureWidth = (float)Screen.width;
        textureHeight = textureWidth * 3.0f / 20.0f;
        textureX = -Screen.width / 2;
        textureY = -Screen.height / 2;

        GetComponent<GUITexture>().pixelInset = new Rect(textureX, textureY, textureWidth, textureHeight);
        DownloadJSON();
	}

    // Update is called once per frame
    void Update ()
    {
        //Tap the AdsBanner to open the targetURL
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                if (GetComponent<GUITexture>().HitTest(touch.position))
                {
                    // Before the banner list exists, a tap opens a fixed address instead, and
                    // return skips the rest of this frame's touches.
                    if (AdsBanners != null)
                    {
                        string url = AdsBanners[mCurrentAdsBannerIndex].TargetURL;
                        if (url != null && url != string.Empty)
                        {
                            Debug.Log("AdsBanner " + (mCurrentAdsBannerIndex + 1) + " Tapped");
                            Application.OpenURL(url);
                        }
                    }
                    else
                    {
                        Application.OpenURL("http://company.example/");
                        return;
                    }
                }
            }
        }
    }

	// Downloading the JSON file to get the url of the images
	void DownloadJSON()
	{

		// While offline, Invoke calls DownloadJSON again by name every 5 seconds until the network
		// is reachable.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log ("Internet Not Reachable");
			Invoke("DownloadJSON", 5.0f);
			return;
		}

		StartCoroutine(DownloadJSONEnumerator(mAdsJsonURL));
    }

    // Enumerator to download the JSON 
    IEnumerator DownloadJSONEnumerator(string url)
    {
        Debug.Log("StartDownload ");

        var www = new WWW(url);
        yield return www;

        // A failed request is retried: after 5 seconds when offline, or at once otherwise, so a
        // failing server is asked again with no pause.
        if (www.error != null)
        {
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				Invoke("DownloadJSON", 5.0f);
			}
			else
			{
				DownloadJSON();
			}
        }
        else
        {
            // Parsing the JSON file using SimpleJSON
            JSONNode jSONDocument = JSON.Parse(www.text);
            mAdsBannerArray = new JSONArray();
            mAdsBannerArray = jSONDocument["ads_array"].AsArray;

            // An empty list clears the banner texture, and no image download or timer starts.
            if (mAdsBannerArray.Count > 0)
            {
                // The first entry's id is also used below as the banner duration in seconds; for
                // example, an id of 3 keeps each banner on screen for 3 seconds.
                AdsBanners = new AdsBannerClass[mAdsBannerArray.Count];

                //The maximum banner duration
                mBannerChangeRate = mAdsBannerArray[0]["id"].AsFloat;

                for (int i = 0; i < AdsBanners.Length; i++)
                {
                    //Parsing the imageURL part
                    string temp_imageURL = mAdsBannerArray[i]["imageURL"].ToString();
                    // ToString on a SimpleJSON string value includes its quotes, so the first and
                    // last characters are cut: "a.jpg" in quotes becomes a.jpg.
                    temp_imageURL = temp_imageURL.Substring(1, temp_imageURL.Length - 2);

                    //Parsing the targetURL part
                    string temp_targetURL = mAdsBannerArray[i]["targetURL"].ToString();

                    // A targetURL that converts to an empty string is stored as empty, which
                    // Update treats as having no link; otherwise its quotes are cut as for
                    // imageURL.
                    if (temp_targetURL == string.Empty || temp_targetURL == null)
                    {
                        temp_targetURL = string.Empty;
                    }
                    else
                    {
                        temp_targetURL = temp_targetURL.Substring(1, temp_targetURL.Length - 2);
                    }

                    // Creation of the AdsBanner objects
                    AdsBanners[i] = new AdsBannerClass(temp_imageURL, temp_targetURL);
                }

                // This method calls download image method
                DownloadImage();
            }
            else
            {
                Debug.Log("Empty Array");
                GetComponent<GUITexture>().texture = null;
            }
        }

        www.Dispose();
    }

    // This method calls the image downloads enumerator
    void DownloadImage()
    {
        StartCoroutine(DownloadImageEnumerator());
    }

    // The enumerator to download the images
    IEnumerator DownloadImageEnumerator()
    {
        Debug.Log("StartDownload ");

        // Only one image request runs at a time, because the next one starts only after this one
        // succeeds.
        var www = new WWW(AdsBanners[mDownloadIndex].ImageURL);
        AdsBanners[mDownloadIndex].CurrentDownloadState = DownloadState.DOWNLOADING;
        yield return www;

        // A failed image keeps its index and is retried, after 5 seconds when offline or at once
        // otherwise, so later images wait until it succeeds.
        if (www.error != null)
        {
            Debug.Log("Error: " + www.error);
            AdsBanners[mDownloadIndex].CurrentDownloadState = DownloadState.DOWNLOAD_ERROR;

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Invoke("DownloadImage", 5.0f);
            }
            else
            {
                DownloadImage();
            }
        }
        else
        {
            Debug.Log("Downloaded");
            AdsBanners[mDownloadIndex].CurrentDownloadState = DownloadState.DOWNLOADED;
            AdsBanners[mDownloadIndex].ImageTexture = new Texture();
            AdsBanners[mDownloadIndex].ImageTexture = www.texture;

            // Only the first image is shown immediately and starts the rotation timer; later
            // images only become available to ChangeBannerTexture.
            if (mDownloadIndex == 0)
            {
                GetComponent<GUITexture>().texture = AdsBanners[mDownloadIndex].ImageTexture;
                Debug.Log("Current Banner" + mCurrentAdsBannerIndex);
                Invoke("ChangeBannerTexture", mBannerChangeRate);

            }

            if (mDownloadIndex + 1 >= AdsBanners.Length)
            {
                Debug.Log("Downloaded All");
            }
            else
            {
                mDownloadIndex++;
                DownloadImage();
            }
        }

        www.Dispose();
    }

    // This method does the changing of the banner ( do not change unless u know the code )
    void ChangeBannerTexture()
    {
            // The last banner is shown, so start again from the first one
            if (mCurrentAdsBannerIndex + 1 >= AdsBanners.Length)
            {
                // Index 0 always has its texture here, because the timer starts only after image 0
                // has downloaded.
                GetComponent<GUITexture>().texture = AdsBanners[0].ImageTexture;

                mCurrentAdsBannerIndex = 0;

                Invoke("ChangeBannerTexture", mBannerChangeRate);
            }
            // Show the next banner once it is downloaded
            else if (AdsBanners[mCurrentAdsBannerIndex + 1].CurrentDownloadState == DownloadState.DOWNLOADED)
            {
                // With three banners and a rate of 5, the shown index goes 0, 1, 2, 0 in 5-second
                // steps. If banner 2 is still loading, the check repeats every 2.5 seconds.
                GetComponent<GUITexture>().texture = AdsBanners[mCurrentAdsBannerIndex + 1].ImageTexture;

                mCurrentAdsBannerIndex++;
                Invoke("ChangeBannerTexture", mBannerChangeRate);

            }
            else
            {
                // The next banner is not downloaded yet, so check again sooner
                Invoke("ChangeBannerTexture", mBannerChangeRate / 2);
            }
            
            Debug.Log("Current Banner: " + (mCurrentAdsBannerIndex + 1) + " - Current Change Rate: " + mBannerChangeRate);
    }
}
