/*
 * Fills a scrolling list with the signed-in user's Facebook friends, 25 per request. Start asks
 * the Graph API for the first page, and FacebookAPICallback hands the JSON to
 * FirstReadFacebookResultString. Each friend becomes an instantiated button under contentPanel,
 * and its profile picture loads in a coroutine of its own. When a page carries a next link, a Load
 * more button is appended; clicking it removes the button and LoadMoreUsers fetches that URL,
 * repeating until a page without a next link ends the list with the no-more-friends text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FbFriendsUI : MonoBehaviour
{
	public GameObject friendListButton;
	public List<Item> itemList;
	public Transform contentPanel;
	public GameObject m_EmptyText;
	public GameObject m_LoadMoreButton;
	public GameObject m_NoMoreFriendText;
	public CanvasScaler m_CanvasScaler;

	testingToast mToast;
	enum FbFriendsPageState { IDLE, RETRIEVING, RETRIEVE_ERROR, NO_FRIEND, DISPLAY_FRIENDS };
	string mNextPageURL;

	FbFriendsPageState mFbFriendsPageStatus;

	private string emptyJson = "{\"friends\":{\"data\":[],\"summary\":{\"total_count\":192}},\"id\":\"1000000000000001\"}";
	private string testJson = "{\"friends\": {\"data\": [{\"name\": \"Alex Example\",\"id\": \"1000000000000002\"},{\"name\": \"Sam Sample\",\"id\": \"1000000000000003\"}],\"paging\": {\"next\": \"https://graph.facebook.com/v2.5/1000000000000001/friends?access_token=YOUR_ACCESS_TOKEN&limit=25&offset=25&__after_id=YOUR_AFTER_ID\"},\"summary\": {\"total_count\": 192}},\"id\": \"1000000000000001\",}";

	void Start()
	{
		// The toast object must be found before the request below, since the error path in
		// FacebookAPICallback calls it.
		mToast = GameObject.Find("Toast").GetComponent(typeof(testingToast)) as testingToast;

		CallFacebookAppFriendsAPI();
	}

	void Update()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) 
		{
			BackToLogin();
		}
	}

	public void BackToLogin() 
	{
		Application.LoadLevel("FbLogin");
	}

	public void LoadMoreClicked(GameObject go, string url)
	{
		Debug.Log ("LoadMoreClicked");
		StartCoroutine (LoadMoreUsers (url));

		// The coroutine belongs to this component, not to the clicked button, so destroying the
		// button does not cancel the fetch; it only clears the way for the next page's rows and
		// Load more button.
		Destroy (go);
	}

	private void CreateLoadMoreButton(string url)
	{
		GameObject button = Instantiate(m_LoadMoreButton);
		button.transform.SetParent(contentPanel);
		ResetObjectSize (button);

		Button loadMoreButton = button.GetComponent<Button>(); 
		// The closure captures this button and its url, so each Load more button destroys itself
		// and fetches its own page.
		loadMoreButton.onClick.AddListener(() => {LoadMoreClicked(button, url);});
	}

	private void CreateNoMoreFriendText()
	{
		GameObject noMoreFriendText = Instantiate(m_NoMoreFriendText);
		noMoreFriendText.transform.SetParent(contentPanel);
		ResetObjectSize (noMoreFriendText);
	}

	void CallFacebookAppFriendsAPI()
	{
		mFbFriendsPageStatus = FbFriendsPageState.RETRIEVING;
		// friends.limit(25) caps each page at 25; with more friends, the response's paging.next
		// URL points at the following 25.
		FB.API ("/me?fields=friends.limit(25)", Facebook.HttpMethod.GET, FacebookAPICallback);
	}

	void FacebookAPICallback(FBResult result)
	{
		if (result.Error != null)
		{			
			mFbFriendsPageStatus = FbFriendsPageState.RETRIEVE_ERROR;
			mToast.call("Can't retrieve your friends list, please try again later.");

		} else {
			FirstReadFacebookResultString(result.Text);
		}
	}

	void FirstReadFacebookResultString(string jsonStr)
	{
		try
		{
			// A missing key or an unexpected shape, such as no friends object, throws inside the
			// try and ends in the empty text, the same as a zero-length data list.
			var dict = Facebook.MiniJSON.Json.Deserialize(jsonStr) as IDictionary;
			var friendsDict = dict["friends"] as IDictionary;

			var dataDict = friendsDict["data"] as IList;

			if(dataDict.Count > 0)
			{
				for(int i=0;i<dataDict.Count;i++)
				{
					var friendDict = dataDict[i] as IDictionary;
					AddNewFriend(friendDict["id"], friendDict["name"]);
				}
				// A page with friends but no paging block or next link is the last page, so the
				// end text follows its buttons.
				var pagingDict = friendsDict["paging"] as IDictionary;
				if(pagingDict != null && pagingDict["next"] != null)
				{
					CreateLoadMoreButton(pagingDict["next"].ToString());
				}
				else
				{
					CreateNoMoreFriendText();
				}
			}
			else
			{
				m_EmptyText.SetActive(true);
			}


		}
		catch (System.Exception e)
		{
			Debug.Log("First Read Error: " + e.Message);
			m_EmptyText.SetActive(true);
		}
	}
	
	void AddNewFriend(System.Object id, System.Object name)
	{
		GameObject button = Instantiate(friendListButton);
		FriendListButton friendButton = button.GetComponent<FriendListButton> ();
		friendButton.nameLabel.text = name.ToString();
		// SetParent appends the button as the last child, so friends appear in response order
		// below any earlier page.
		button.transform.SetParent (contentPanel);
		ResetObjectSize (button);

		StartCoroutine (UserImage (friendButton.profilePic, id.ToString ()));
	}

	private void ResetObjectSize(GameObject go)
	{
		RectTransform rt = go.GetComponent<RectTransform> ();
		// SetParent keeps the world transform by default, so under a scaled canvas the local scale
		// would drift from 1; forcing it back makes every row match the prefab size.
		rt.localScale = new Vector3(1, 1, 1);
	}

	private IEnumerator UserImage(Image profPic, string userID)
	{
		WWW www = new WWW("https://graph.facebook.com/" + userID + "/picture?type=large");
		// 128x128 is only a starting allocation; LoadImageIntoTexture resizes the texture to the
		// downloaded image, which is why the sprite rect reads width and height afterwards.
		Texture2D profilePicture = new Texture2D(128,128, TextureFormat.RGB24,false);
		yield return www;
		
		www.LoadImageIntoTexture(profilePicture);
		profPic.sprite = Sprite.Create(profilePicture, new Rect(0.0f,0.0f, profilePicture.width, profilePicture.height), new Vector2 (0.0f,0.0f));
	}

	private IEnumerator LoadMoreUsers(string url)
	{
		Debug.Log ("LoadMoreUsers");
		WWW downloader = new WWW(url);
		yield return downloader;
		
		try 
		{
			var dict = Facebook.MiniJSON.Json.Deserialize(downloader.text) as IDictionary;
			
			// Pages fetched from a next link have data and paging at the top level, not under a
			// friends object as in the first response.
			var dataDict = dict["data"] as IList;
			
			if(dataDict.Count > 0)
			{
				for(int i=0;i<dataDict.Count;i++)
				{
					var friendDict = dataDict[i] as IDictionary;
					AddNewFriend(friendDict["id"], friendDict["name"]);
				}
				var pagingDict = dict["paging"] as IDictionary;
				// When a page has no paging block or next link, this lookup throws, and the catch
				// below adds the end-of-list text instead of another Load more button.
				var nextPageURL = pagingDict["next"].ToString();
				CreateLoadMoreButton(nextPageURL);
			}
			else
			{
				m_EmptyText.SetActive(true);
			}
			
			
		}
		catch (System.Exception e)
		{
			Debug.Log("No More Friend " + e.Message);
			CreateNoMoreFriendText();
		}
	}
}
