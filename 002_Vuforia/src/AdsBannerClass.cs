/*
 * Holds one banner's image URL, target URL, downloaded texture and download state. AdsBanner reads
 * and writes all of them through plain get/set properties. Start and Update are empty.
 */
using UnityEngine;

public class AdsBannerClass : MonoBehaviour
{
    // Only change this variable via the Constructor or Property
    private Texture mTexture;
    /// <summary>
    /// Holds the enum's zero value until AdsBanner first sets it to DOWNLOADING.
    /// </summary>
    private DownloadState mDownloadState;
    private string mImageURL = string.Empty;
    private string mTargetURL = string.Empty;

    //The constructor that should be used
    public AdsBannerClass(string imageURL, string targetURL)
    {
        mImageURL = imageURL;
        mTargetURL = targetURL;
    }

    // The Property (curent debug of targetURL and imageURL is all done is AdsBanner.cs)
    public string ImageURL
    {
        get
        {
            return mImageURL;
        }
        set
        {
            mImageURL = value;
        }
    }

    public string TargetURL
    {
        get
        {
            return mTargetURL;
        }
        set
        {
            mTargetURL = value;
        }
    }

    // For AdsBanner to control
    public Texture ImageTexture
    {
        get
        {
            return mTexture;
        }
        set
        {
            mTexture = value;
        }
    }
    public DownloadState CurrentDownloadState
    {
        get
        {
            return mDownloadState;
        }
        set
        {
            mDownloadState = value;
        }
    }

	// Use this for initialization
	void Start ()
    {
	
	}

	// Update is called once per frame
	void Update ()
    {
	
	}
}
