/*
 * Holds the parsed voucher JSON, whose "result" array has one object per voucher, and reads or
 * writes fields by index. SetVouchersNode must run first. It stores the node and creates one
 * RedeemVoucherClass per voucher at the same index, which StartDownloadAllImage uses for image
 * downloads. MergingJSON copies redeemed flags from an older copy, and SaveJSON writes the whole
 * node to the data folder.
 */
using UnityEngine;
using System.IO;
using SimpleJSON;

public class VouchersManager : MonoBehaviour
{
	/// <summary>
	/// Values stored under the redeemed key.
	/// </summary>
	public const string VOUCHER_REDEEMED = "Yes";
	public const string VOUCHER_AVAILABLE = "No";
	public const string STATUS_VALID = "Valid";

	/// <summary>
	/// GetVoucherStatus reads the redeemed key, while GetVoucherPublish reads the status key.
	/// </summary>
	const string mCodeStr = "voucherid";
	const string mPublishStr = "status";
	const string mVouchersStr = "result";
	const string mImageURLStr = "image";
	const string mTitleStr = "title";
	const string mDescriptionStr = "description";
	const string mStatusStr = "redeemed";
	const string mExpiryDateStr = "expirydate";

	
	JSONNode mVoucherJSONNode;
	public RedeemVoucherClass[] mRedeemVoucherClasses;

	public int GetVoucherCount {
		get {
			// Reading this before SetVouchersNode has stored a node is not supported.
			return mVoucherJSONNode [mVouchersStr].AsArray.Count;
		}
	}

	public string GetVoucherCode(int i) 
	{
		return  mVoucherJSONNode[mVouchersStr][i][mCodeStr];
	}
	
	public int GetIndexFromVoucherCode(string voucherCode) {
		// Linear search; the first voucher with that code wins, and no match gives -1.
		for (int i = 0; i < this.GetVoucherCount; i++) {
			if (this.GetVoucherCode(i) == voucherCode)
				return i;
		}
		return -1;
	}

	public string GetVoucherImageURL(int i) 
	{
		return  mVoucherJSONNode[mVouchersStr][i][mImageURLStr];
	}

	public string GetVoucherTitle(int i) 
	{
		return  mVoucherJSONNode[mVouchersStr][i][mTitleStr];
	}

	public string GetVoucherDescription(int i) 
	{
		return  mVoucherJSONNode[mVouchersStr][i][mDescriptionStr];
	}

	public string GetVoucherStatus(int i) 
	{
		return  mVoucherJSONNode[mVouchersStr][i][mStatusStr];
	}
	
	public string GetVoucherStatus_2(int i) {
		return mVoucherJSONNode [mVouchersStr] [i] [mStatusStr];
	}
	
	public string GetVoucherPublish(int i) {
		return mVoucherJSONNode [mVouchersStr] [i] [mPublishStr];
	}

	public string GetVoucherExpiryDate(int i) 
	{
		return  mVoucherJSONNode[mVouchersStr][i][mExpiryDateStr];
	}

	public RedeemVoucherClass[] GetRedeemVoucherClasses {
		get {
			return mRedeemVoucherClasses;
		}
	}

	public RedeemVoucherClass GetRedeemVoucherClass(int i) 
	{
		return mRedeemVoucherClasses[i];
	}

	public void SetVouchersNode( JSONNode ParsedJson) {
		mVoucherJSONNode = ParsedJson;
		// The array has the same length as the JSON list, so index i refers to the same voucher in
		// both.
		mRedeemVoucherClasses = new RedeemVoucherClass[this.GetVoucherCount];

		for (int i = 0; i < GetVoucherCount; i++) {
			mRedeemVoucherClasses[i] = new RedeemVoucherClass();
		}
	}

	public void SetVoucherStatus(int i, string redeemed){
		// Changes only the in-memory node; SaveJSON writes it to disk.
		mVoucherJSONNode [mVouchersStr] [i] [mStatusStr] = redeemed;
	}

	public void SetVoucherTitle(int i, JSONNode title){
		mVoucherJSONNode [mVouchersStr] [i] [mTitleStr] = title;
	}

	public void SetVoucherDescription(int i, JSONNode description){
		mVoucherJSONNode [mVouchersStr] [i] [mDescriptionStr] = description;
	}

	public void SaveJSON() 
	{
		//The path you want to save this JSON file
		string creationPath = FileManager.AppendPathString(FileManager.DataFolderPath, 
		                                                   FileManager.VouchersJSONFileName);
		//Create a temporary place while writing
		string tempLocation = creationPath + ".temp";
		
		// Serialize the object into JSON and save string
		string jsonString = mVoucherJSONNode.ToString();
		Debug.Log (jsonString);
		//Write JSON to file
		StreamWriter writer = File.CreateText(tempLocation);
		writer.WriteLine(jsonString);
		writer.Close();

		//Delete previous file
		if (File.Exists(creationPath)){
			Debug.Log (creationPath + " already exists.");
			// File.Move will not overwrite an existing file, so the old file is deleted first.
			File.Delete (creationPath);
		}
			
		//Move the temporary file to override the original
		File.Move(tempLocation, creationPath);
	}


	public void StartDownloadAllImage() 
	{
		for (int i = 0; i < GetVoucherCount; i++) 
		{
			// Only vouchers whose status exactly equals "Valid" get a download; the others'
			// RedeemVoucherClass is left untouched.
			if (GetVoucherPublish(i) == STATUS_VALID) 
			{
				StartCoroutine(mRedeemVoucherClasses[i].DownloadImage(
					FileManager.AppendPathString("http://vouchers.example/", 
					                             GetVoucherImageURL(i))));
			}
		}
	}

	public void MergingJSON(JSONNode oldJson ){
		
		for (int i = 0; i < GetVoucherCount; i++) {
			// Example: current codes A and B, old list with B redeemed "Yes": B becomes "Yes" and
			// A keeps its value; with duplicate codes in the old list, the last match wins.
			for (int j = 0; j < oldJson[mVouchersStr].Count; j++){
				string oldCode = oldJson [mVouchersStr] [j] [mCodeStr];
				if (GetVoucherCode (i).Equals (oldCode)) {
				    SetVoucherStatus(i, oldJson[mVouchersStr][j][mStatusStr]);
				}
			}
		}

	}

	// Use this for initialization
	void Start(){	
	}

	// Update is called once per frame
	void Update () {
	}		
}
