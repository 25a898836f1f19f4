/*
 * Fetches the selected country's video list as JSON, records each entry on that country as an
 * offline video, and starts downloading the first one. Start launches StartDownloadJson, whose
 * text goes to ApplyJsonToClass. ApplyJsonToClass fills the country and calls StartDownloadVideo,
 * whose completion callback loads the "main" scene. A download error or a parse failure also loads
 * "main".
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class DownloadManager : MonoBehaviour {
	private enum IniDownloadState
	{	
		DOWNLOAD_JSON_IDLE,
		DOWNLOAD_JSON_DOWNLOADING,
		DOWNLOAD_JSON_DONE,

		DOWNLOAD_VIDEO_START,
		DOWNLOAD_VIDEO_DOWNLOADING,
		DOWNLOAD_VIDEO_DONE
	}

	private Country mSelectedCountry;

	private JSONArray mVideoJSONArray;


	// Use this for initialization
	void Start() 
	{	
		mSelectedCountry = CountriesManager.Countries[CountriesManager.SelectedCountry];
		StartCoroutine(StartDownloadJson());
	}

	// Update is called once per frame
	void Update () 
	{	if( mSelectedCountry.GetOfflineVideoCount() > 0 ){
			Debug.Log( mSelectedCountry.GetOfflineVideoDownloadProgress(0) );
		}
	}

	private void ApplyJsonToClass( string json_str )
	{
		JSONNode rootObject = JSON.Parse(json_str);	

		mVideoJSONArray = new JSONArray();
		
		try
		{
			// The code expects a root key "all_video" holding objects with "name" and "url". Any
			// exception thrown while reading them, including one from ParseString, lands in the
			// catch below.
			mVideoJSONArray = rootObject["all_video"].AsArray;
			if( mVideoJSONArray.Count > 0 )
			{
				for(int i=0; i<mVideoJSONArray.Count; ++i)
				{
					string name = ParseString(mVideoJSONArray[i]["name"].ToString());
					string url = ParseString(mVideoJSONArray[i]["url"].ToString());

					mSelectedCountry.AddOfflineVideo( new OfflineVideo(name, url) );
				}
			}
		}
		catch
		{
			Debug.Log("EvvatoDebug: Json Parse Error");
			Application.LoadLevel("main");
			return;
		} 

		if( mSelectedCountry.GetOfflineVideoCount() > 0 )
		{
			StartDownloadVideo();
		}
	}

	private void StartDownloadVideo()
	{
		// Only the video at index 0 is requested here.
		StartCoroutine( mSelectedCountry.StartDownloadVideo(0, new CallbackFunction(OnVideoDownloadEnded)) );
	}

	private void OnVideoDownloadEnded()
	{
		Application.LoadLevel("main");
	}

	private IEnumerator StartDownloadJson()
	{
		WWW www = new WWW(mSelectedCountry.VideoJsonURL);
		yield return www;

		if( www.error != null )
		{
			Debug.Log("EvvatoDebug: Json Download Error: " + www.error);
			Application.LoadLevel("main");
		}
		else
		{
			ApplyJsonToClass(www.text);
		}
	}

	private IEnumerator DownloadVideoWithUrl(string url)
	{
		Debug.Log("EvvatoDebug: Start Video Download");
		WWW www = new WWW(url);
		yield return www;
		Debug.Log("EvvatoDebug: End Video Download");

		if( www.error != null )
		{
			Debug.Log("EvvatoDebug: Video Download Error: " + www.error);
		}
		else
		{
			string[] urlParts = url.Split('/');
			string videoPath = Application.persistentDataPath + "/" + urlParts[urlParts.Length-1];

			Debug.Log("EvvatoDebug: " + videoPath);
		}

		Application.LoadLevel("main");
	}

	private string ParseString(string targetstr)
	{	
		// Drops the first and last character, so a value such as "clip.mp4" that still carries its
		// quote marks comes back as clip.mp4. Null becomes "-".
		if( targetstr == null ) return "-";
		return targetstr.Substring(1, targetstr.Length-2);
	}
}
