/*
 * Holds one voucher's display data: an image and two labels that can be set in the inspector, plus
 * nine layout rectangles exposed through plain get/set properties. DownloadImage is a coroutine
 * that fetches an image URL and replaces VoucherImage with the downloaded texture, or with the
 * ErrorImage resource if the request fails.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Serializable lets Unity show and save the public fields when this class is used as a field of a
/// component.
/// </summary>
[Serializable]
public class RedeemVoucherClass 
{
	//Public
	#region Serialized Fields
	public Texture2D VoucherImage;
	public string VoucherTitleLabel;
	public string VoucherLabel;
	#endregion Serialized Fields
	
	/// <summary>
	/// Each rectangle stays all zero until it is assigned through its property.
	/// </summary>
	private Rect mVoucherBackgroundRect;
	private Rect mVoucherImageRect;
	private Rect mVoucherTitleLabelRect;
	private Rect mVoucherLabelRect;
	private Rect mVoucherCodeLabelRect;
	private Rect mVoucherValidDateLabelRect;
	private Rect mVoucherRedeemedBackgroundRect;
	private Rect mVoucherRedeemedRect;
	private Rect mVoucherExpiredRect;
	
	//Accessor
	public Rect VoucherBackgroundRect
	{
		set { mVoucherBackgroundRect = value; }
		get { return mVoucherBackgroundRect; }
	}
	
	public Rect VoucherImageRect
	{
		set { mVoucherImageRect = value; }
		get { return mVoucherImageRect; }
	}
	
	public Rect  VoucherTitleLabelRect 
	{
		set { mVoucherTitleLabelRect = value; }
		get { return mVoucherTitleLabelRect; }
	}
	
	public Rect VoucherLabelRect
	{
		set { mVoucherLabelRect = value; }
		get { return mVoucherLabelRect; }		
	}

	public Rect VoucherCodeLabelRect
	{
		set { mVoucherCodeLabelRect = value; }
		get { return mVoucherCodeLabelRect; }		
	}

	public Rect VoucherValidDateLabelRect
	{
		set { mVoucherValidDateLabelRect = value; }
		get { return mVoucherValidDateLabelRect; }		
	}

	public Rect VoucherRedeemedBackgroundRect
	{
		set { mVoucherRedeemedBackgroundRect = value; }
		get { return mVoucherRedeemedBackgroundRect; }
	}
	
	public Rect VoucherRedeemedRect
	{
		set { mVoucherRedeemedRect = value; }
		get { return mVoucherRedeemedRect; }
	}
	
	public Rect VoucherExpiredRect
	{
		set { mVoucherExpiredRect = value; }
		get { return mVoucherExpiredRect; }		
	}

	/// <summary>
	/// Has to be run with StartCoroutine; VoucherImage keeps its previous value until the request
	/// finishes.
	/// </summary>
	public IEnumerator DownloadImage (string url)
	{
		WWW Downloader = new WWW (url);

		yield return Downloader;

		//If Error
		if (Downloader.error != null) {	
			Debug.Log("Download Error: ");

			// Resources.Load returns null if no texture named ErrorImage exists in a Resources
			// folder, and the as cast then leaves VoucherImage null.
			VoucherImage = Resources.Load("ErrorImage") as Texture2D;
	
		} else {
			Debug.Log("Download Succeed: ");

			//Or just copy the texture2d
			VoucherImage = Downloader.texture;


		}

	}
}
