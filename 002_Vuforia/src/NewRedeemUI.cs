/*
 * Drives a voucher screen. On start it adds a VouchersManager, posts the user id to the retrieve
 * endpoint in a coroutine and hands the parsed JSON to the manager. It then builds one list button
 * for each voucher that is published as "Valid" or that HuntManager accepts as a valid prize.
 * Picking a button copies its fields into the detail view. Confirming a redeem calls the redeem
 * endpoint and updates the voucher's status in the manager. The views are switched by toggling
 * their active state, and selectedVoucherListButton is the state the detail, share and redeem
 * handlers all read, so ButtonClicked has to run before them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using LitJson;

public class NewRedeemUI : MonoBehaviour
{
	/// <summary>
	/// Stages of the screen; LoadJSON and GetRedeemVoucher assign these to the status field.
	/// </summary>
	private enum RedeemStatus
	{
		CHECKING_JSON,
		DOWNLOAD_FIRST_JSON,
		DOWNLOAD_ERROR,
		PARSING_JSON,
		LIST_OF_VOUCHERS,
		EMPTY_LIST,
		REDEEM_VOUCHERS
	}

	public GameObject mVoucherListView;				// Voucher List View
	public GameObject mVoucherDetailView;			// Voucher Detail View
	public GameObject mVoucherRedeemConfirmationView;// Voucher Redeem Confirmation CVie
	public GameObject mLoadingView;					// Loading View
	public Text infoText;							// Info Text Input

	public GameObject mVoucherListContentPanel;		// Voucher List Content Panel
	public GameObject mVoucherListButton;			// Voucher List Button
	public Image mVoucherDetailImage;				// Voucher Detail Image
	public Text mVoucherDetailTitle;				// Voucher Detail Title
	public Text mVoucherDetailDescription;			// Voucher Detail Description
	public Text mVoucherDetailDate;					// Voucher Detail Date
	public GameObject mRedeemButton;				// Voucher Redeem Button
	private	VouchersManager mVouchersManager;
	private	VoucherListButton selectedVoucherListButton;

	/// <summary>
	/// Filled in FinishDownload before its first yield, so it is already set when Start returns;
	/// ConfirmRedeemClicked puts it into the redeem URL.
	/// </summary>
	private string m_FBUserID;
	public string FBUserID = "YOUR_FACEBOOK_USER_ID";

	private bool LoadingShown;
	private RedeemStatus status;

	// REDEEM URL
	private string redeemvoucherURL;
	private bool mIsFirstTime = true;

	private string no_connection_str = "No internet connectivity detected. Please reconnect and try again.";
	private string error_occurred_str = "An error occurred during redemption. Please try again later.";
	private string empty_list_str = "Currently not available";


	// Use this for initialization
	private void Start ()
	{
		// The manager is created at runtime on this object, and it has to exist before
		// CheckVouchersJSON because LoadJSON stores the parsed node in it.
		mVouchersManager = this.gameObject.AddComponent<VouchersManager> ();
		CheckVouchersJSON ();
	}

	private void Update()
	{
		// Unity also raises Escape for the Android back key. RedeemButtonClicked leaves the detail
		// view active, so Escape on the confirmation overlay also returns to the list.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if (mVoucherListView.activeInHierarchy) 
			{
				// The mVoucherListView page
				Application.LoadLevel("mymain");
			}
			else if(mVoucherDetailView.activeInHierarchy)
			{
				showListView();
			}
		}
	}

	public void BackToMain()
	{
		Application.LoadLevel ("mymain");
	}

	public void showListView()
	{
		mVoucherListView.SetActive (true);
		mVoucherDetailView.SetActive (false);
		mVoucherRedeemConfirmationView.SetActive (false);
	}

	public void showDetailView()
	{
		mVoucherDetailView.SetActive (true);
		mVoucherListView.SetActive (false);
		mVoucherRedeemConfirmationView.SetActive (false);
	}

	#region Parsing code
	/// <summary>
	/// Walks indexes 0 to GetVoucherCount-1 and counts every voucher whose publish value is not
	/// exactly "Valid"; the count stays in a local.
	/// </summary>
	private void ProcessVoucherGUI ()
	{
		int VoucherCount = 0;
		// Count how many vouchers are not published yet
		for (int i = 0; i < mVouchersManager.GetVoucherCount ; i ++) 
		{
			if(mVouchersManager.GetVoucherPublish(i) != "Valid")
			{
				VoucherCount += 1;
			}
		}
	}
	#endregion Parsing code
		
	#region Downloader code
	private void CheckVouchersJSON () {
		DownloadJsonOnline();
	}
		
	private void DownloadJsonOnline ()
	{
		StartCoroutine (FinishDownload ());
	}
	#endregion Downloader code

	/// <summary>
	/// Copies the display fields from the chosen button, then keeps the button so that share and
	/// redeem can use its index to look the voucher up in the manager.
	/// </summary>
	public void ButtonClicked(VoucherListButton vlb)
	{
		// Clone only the required variable except index
		mVoucherDetailImage.sprite = vlb.image.sprite;
		mVoucherDetailTitle.text = vlb.title.text;
		mVoucherDetailDescription.text = vlb.description.text + "\n";
		mVoucherDetailDate.text = "Valid until " + vlb.date;
		selectedVoucherListButton = vlb;

		// Check the state of voucher
		CheckVoucherStatus (selectedVoucherListButton);

		showDetailView ();
	}

	/// <summary>
	/// Only the exact string "Yes" counts as redeemed; any other value shows the redeem button. It
	/// runs for each list button at build time and again after a redeem, so the list entry and the
	/// detail button stay in step.
	/// </summary>
	public void CheckVoucherStatus(VoucherListButton vlb)
	{
		if (mVouchersManager.GetVoucherStatus(vlb.index) == "Yes")
		{
			mRedeemButton.SetActive(false);
			vlb.SetRedeemed(true);
		}
		else
		{
			mRedeemButton.SetActive(true);
			vlb.SetRedeemed(false);
		}
	}

	public void RedeemButtonClicked()
	{
		// The overlay opens on top of the detail view without hiding it; showListView or
		// showDetailView closes it again.
		mVoucherRedeemConfirmationView.SetActive (true);
	}

	public void ShareToFacebook()
	{
		// The loading view stays up until LogCallback runs, whatever result it receives.
		mLoadingView.SetActive (true);
		string image = FileManager.AppendPathString ("http://vouchers.example/", mVouchersManager.GetVoucherImageURL (selectedVoucherListButton.index));
		FB.Feed (
			link: "http://promo.example",
			linkName: mVouchersManager.GetVoucherTitle(selectedVoucherListButton.index),
			linkCaption: "Get it now from Travelar!",
			linkDescription: mVouchersManager.GetVoucherDescription(selectedVoucherListButton.index),
			picture: image,
			callback: LogCallback
		);

	}

	public void ConfirmRedeemClicked()
	{
		mLoadingView.SetActive (true);
		// The URL is the voucher's code plus the user id from the download step; GetRedeemVoucher
		// hides the loading view when the request ends.
		string redeemURL = "http://vouchers.example/api/v1/redeem/" + mVouchersManager.GetVoucherCode(selectedVoucherListButton.index) + "/uid/"+ m_FBUserID;
		WWW wwwRedeem = new WWW (redeemURL);
		StartCoroutine (GetRedeemVoucher (wwwRedeem));
	}

	// Enumerator to handle downloading the JSON from the URL.
	private IEnumerator FinishDownload () {

		//Create Form
		WWWForm form = new WWWForm ();

		//Add fields
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) {
			// Off Android and iOS (for example in the editor) the id typed into the inspector is
			// used; on those two platforms the logged-in FB.UserId is used.
			m_FBUserID = FBUserID;
		} else {
			m_FBUserID = FB.UserId;
		}

		form.AddField("fb_id", m_FBUserID);
		// Passing a WWWForm makes this a POST with a single fb_id field.
		WWW downloadJSON = new WWW ("http://vouchers.example/api/v1/retrieve", form);

		yield return downloadJSON;

		//Check if okay
		if (downloadJSON.error == null) {
			// Only a request with no error reaches LoadJSON; on error the views stay as they were.
			LoadJSON (downloadJSON.data);
		}
	}

	private void ListAllVouchers ()
	{
		bool isEmptyList = true;

		// Goes from the last index to the first, so with 3 vouchers the children are added as 2,
		// 1, 0. Each button keeps its original index i, so lookups in the manager still reach the
		// right entry.
		for (int i = mVouchersManager.GetVoucherCount-1; i >= 0; i--) {

				if(mVouchersManager.GetVoucherPublish(i) == "Valid" || HuntManager.IsPrizeValidByVoucherId(mVouchersManager.GetVoucherCode(i)))
				{
					GameObject voucherObject = Instantiate(mVoucherListButton);
					VoucherListButton voucherButton = voucherObject.GetComponent<VoucherListButton>();
					voucherButton.title.text = mVouchersManager.GetVoucherTitle (i).ToString ();
					voucherButton.description.text = mVouchersManager.GetVoucherDescription (i).ToString ();
					voucherButton.id = mVouchersManager.GetVoucherCode (i);
					voucherButton.index = i;
					voucherButton.date = mVouchersManager.GetVoucherExpiryDate (i);
					CheckVoucherStatus (voucherButton);
					// SetParent keeps world placement by default and changes the local scale to do
					// so; ResetObjectSize sets it back to 1.
					voucherObject.transform.SetParent (mVoucherListContentPanel.transform);
		
					ResetObjectSize (voucherObject);
					string imageURL = FileManager.AppendPathString ("http://vouchers.example/", mVouchersManager.GetVoucherImageURL (i));
					// Each image loads in its own coroutine, so buttons appear before their
					// pictures do.
					StartCoroutine (LoadVoucherImage(voucherButton.image, imageURL));
					isEmptyList = false;
				}
		}

		// The data can hold vouchers and still give an empty list here if none of them passes the
		// filter.
		if (isEmptyList == true) {
			infoText.text = empty_list_str;
		}
	}

	private IEnumerator LoadVoucherImage(Image image, string url)
	{
		WWW www = new WWW (url);
		// LoadImageIntoTexture resizes this texture to the downloaded image, so 128x128 is only
		// its starting size.
		Texture2D texture = new Texture2D (128, 128, TextureFormat.RGB24, false);

		yield return www;

		www.LoadImageIntoTexture (texture);

		// A pivot of (0,0) is the sprite's bottom-left corner.
		image.sprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0, 0));
	}

	private void ResetObjectSize (GameObject go)
	{
		RectTransform rtrans = go.GetComponent<RectTransform> ();
		rtrans.localScale = new Vector3 (1f, 1f, 1f);
	}

	/// <summary>
	/// Waits for the redeem request, then reads the "code" field as a string.
	/// </summary>
	private IEnumerator GetRedeemVoucher(WWW www)
	{
		yield return www;

		if (www.error == null)
		{
			Debug.Log("WWW Get redeem voucher Ok!: " + www.text);
			JsonData jsonValue = JsonMapper.ToObject(www.text);
			string code = jsonValue["code"].ToString();
			// On 200 the voucher is marked "Yes" and the manager saves its JSON.
			if(code == "200")
			{
				LoadingShown = false;
				Debug.Log("what is the code" + code);
				mVouchersManager.SetVoucherStatus(selectedVoucherListButton.index, "Yes");
				mVouchersManager.SaveJSON();
				status = RedeemStatus.LIST_OF_VOUCHERS;
			}
			// On 400 the voucher is marked "Yes" in memory only, without a save.
			if(code == "400")
			{
				LoadingShown = false;
				mVouchersManager.SetVoucherStatus(selectedVoucherListButton.index, "Yes");
			}
			// On 404 the voucher's status stays as it was.
			if(code == "404")
			{
				LoadingShown = false;
			}
		}
		else
		{
			LoadingShown = false;
			Debug.Log("WWW Get redeem voucher Error: " + www.error);
		}
		// Check the state of voucher
		CheckVoucherStatus (selectedVoucherListButton);

		// The redeem flow always ends on the detail view, with the confirmation overlay hidden and
		// the loading view off.
		showDetailView ();

		mLoadingView.SetActive (false);
	}

	/// <summary>
	/// Parses the text with SimpleJSON and gives the node to the manager; the manager's voucher
	/// count then picks between building the list and showing the empty message.
	/// </summary>
	private void LoadJSON(string jsonText ) 
	{
		status = RedeemStatus.PARSING_JSON;
		
		// At the end of the download,
		// parse the JSON.
		
		Debug.Log("Loaded JSON, Now Parsing");
		
		//Convert JSON to JSONNode
		SimpleJSON.JSONNode tempNode = SimpleJSON.JSON.Parse(jsonText);
		
		// Save and confirm JSON as JSONNode
		mVouchersManager.SetVouchersNode ( tempNode);
		
		if(mVouchersManager.GetVoucherCount > 0)
		{
			// Enumerate through Data to create rows
			ProcessVoucherGUI();
			ListAllVouchers ();
			
			// Parsing is complete
			status = RedeemStatus.LIST_OF_VOUCHERS;
		} else {
			// JSON was empty, or something went wrong.
			Debug.Log("Empty Array");
			infoText.text = empty_list_str;
			status = RedeemStatus.EMPTY_LIST;
		}
	}
	/// <summary>
	/// Only hides the loading view; the response is not inspected.
	/// </summary>
	private void LogCallback(FBResult response) 
	{
		mLoadingView.SetActive (false);
	}
}
