/*
 * Runs at startup to check the app and content versions and bring the data folder up to date
 * before loading "mymain". Start reads the saved app-version file when offline, or downloads the
 * app-version file. Update then polls the DownloadableContent and DownloadableContentManager
 * status each frame and moves mContentUpdateStatus forward, and OnGUI reads the same field to pick
 * a label and its buttons. ProcessSync compares the saved content version with the bundled
 * StreamingAssets version and the server version. StartDownload then either copies the bundled
 * files or downloads newer ones, and finished or skipped checks end in CompleteChecking.
 */
using UnityEngine;
using System.Collections;

public class ContentUpdate2 : MonoBehaviour {

	/// <summary>
	/// Update moves the app-version, content-version, downloading, copying and saving states
	/// forward; DOWNLOAD_ERROR waits for the Skip or Retry button in OnGUI, and COMPLETED is shown
	/// while the scene loads.
	/// </summary>
	public enum ContentUpdateState {DOWNLOADING_APP_VERSION, CHECK_CONTENT_VERSION, COPYING_CONTENT, SAVING_COPIED_CONTENT, DOWNLOADING_CONTENT, DOWNLOADED_ALL_CONTENT, DOWNLOAD_ERROR, COMPLETED}
	/// <summary>
	/// Start replaces this value before the first Update or OnGUI, either by setting
	/// DOWNLOADING_APP_VERSION or through ProcessSync.
	/// </summary>
	public ContentUpdateState mContentUpdateStatus = ContentUpdateState.DOWNLOADING_CONTENT;

	public Texture2D m_MainMenuLogo;
	private GUISkin mainMenuGUISkin;
	private GUIStyle mLoadingLabelStyle;
	private Rect mContentUpdateRect;
	private Rect mMainMenuLogoRect;
	private Rect mSkipButtonRect;
	
	private DownloadableContentManager mDLCManager;

	private DownloadableContent mDLC_ContentVersionTxt;
	private DownloadableContent mDLC_AppVersionTxt;
	private DownloadableContent mDLC_xmlInfo;
	private DownloadableContent mDLC_1stDataSet;
	private DownloadableContent mDLC_1stDataXml;
	private DownloadableContent mDLC_2ndDataSet;
	private DownloadableContent mDLC_2ndDataXml;
	private DownloadableContent mDLC_HuntGameJson;
	private DownloadableContent mDLC_iconXml;
	private DownloadableContent mDLC_offlineXml;
	
	private string mCurrentVersionStr;


	/// <summary>
	/// Progress value from the previous frame; Update compares it with the current value to see
	/// whether the download has stalled.
	/// </summary>
	private float mPreviousDownloadProgress;

	/// <summary>
	/// Seconds the download progress has stayed unchanged; once it passes mTimeLimit (10 s), OnGUI
	/// offers the Skip button.
	/// </summary>
	private float mTimer;
	private float mTimeLimit = 10.0f;

	// Use this for initialization
	void Start () {
		mainMenuGUISkin = Resources.Load("GUISkin/NewMainMenuGUISkin") as GUISkin;
		mLoadingLabelStyle = mainMenuGUISkin.GetStyle("SyncLabel");
		
		mContentUpdateRect = new Rect(0, 0, 0, 0);
		// Label height is 7.95% of the screen height and its width is 3.7 times that, e.g. a
		// 1920-pixel-high screen gives 152.64 x 564.77.
		mContentUpdateRect.height = Screen.height*0.0795f;
		mContentUpdateRect.width = mContentUpdateRect.height * 3.7f;
		mContentUpdateRect.x = GuiCalculator.AlignXCenter(mContentUpdateRect.width);
		mContentUpdateRect.y = Screen.height*0.572f;
		
		mMainMenuLogoRect = new Rect(0, 0, 0, 0);
		mMainMenuLogoRect.height = Screen.height*0.278f;
		mMainMenuLogoRect.width = GuiCalculator.CalcWidth(m_MainMenuLogo, mMainMenuLogoRect.height);
		mMainMenuLogoRect.x = GuiCalculator.AlignXCenter(mMainMenuLogoRect.width);
		mMainMenuLogoRect.y = Screen.height*0.16f;

		mSkipButtonRect = new Rect(0, 0, 0, 0);
		mSkipButtonRect.width = Screen.width*0.5f;
		mSkipButtonRect.height = GuiCalculator.CalcHeight(mainMenuGUISkin.GetStyle("SkipButton").normal.background, mSkipButtonRect.width);
		mSkipButtonRect.x = GuiCalculator.AlignXCenter(mSkipButtonRect.width);
		mSkipButtonRect.y = Screen.height*0.795f;
		
		// Font size is 6% of the screen width, e.g. 1080 gives 64.
		mLoadingLabelStyle.fontSize = (int)(Screen.width*0.06f);
		
		mDLC_AppVersionTxt = new DownloadableContent();
		mDLC_AppVersionTxt.FileName = FileManager.AppVersionFileName;
		mDLC_AppVersionTxt.DownloadPath = FileManager.AppVersionURL;
		mDLC_AppVersionTxt.FilePath = FileManager.DataFolderPath;
		mDLC_AppVersionTxt.EstimatedSize_MB = 0.004f;
		// AutoSave is off, and Update writes this file itself with SaveDownloadedFile after it has
		// read the version text.
		mDLC_AppVersionTxt.AutoSave = false;
		// When offline, the app version comes from the last saved file instead; if that file is
		// null or empty, FileManager.IsUpToDate keeps whatever value it already had.
		if(Application.internetReachability == NetworkReachability.NotReachable) {
			string appVersionCodeStr = FileManager.LoadTxtFile(FileManager.AppendPathString(FileManager.DataFolderPath, FileManager.AppVersionFileName));
			if(appVersionCodeStr != null && appVersionCodeStr != string.Empty) {
				FileManager.IsUpToDate = VersionChecker.IsUpToDated(FileManager.AppVersionCode, appVersionCodeStr);
			}
			ProcessSync();
		} else {
			mContentUpdateStatus = ContentUpdateState.DOWNLOADING_APP_VERSION;
			StartCoroutine(mDLC_AppVersionTxt.IStartDownload());
		}
		
	}

	void Update() {
		if(mContentUpdateStatus == ContentUpdateState.DOWNLOADING_APP_VERSION) {
			// The downloaded text is read for the comparison and the save before DisposeDownloader
			// runs.
			if(mDLC_AppVersionTxt.DownloadStatus == DLC_DownloadStatus.DOWNLOADED) {
				Debug.Log("Downloaded App Version Txt");
				FileManager.IsUpToDate = VersionChecker.IsUpToDated(FileManager.AppVersionCode, mDLC_AppVersionTxt.Downloader.text);
				mDLC_AppVersionTxt.SaveDownloadedFile();

				mDLC_AppVersionTxt.DisposeDownloader();
				ProcessSync();
			} else if(mDLC_AppVersionTxt.DownloadStatus == DLC_DownloadStatus.DOWNLOAD_ERROR) {
				Debug.Log("Download Error: App Version Txt");
				string appVersionCodeStr = FileManager.LoadTxtFile(FileManager.AppendPathString(FileManager.DataFolderPath, FileManager.AppVersionFileName));
				if(appVersionCodeStr != null && appVersionCodeStr != string.Empty) {
					FileManager.IsUpToDate = VersionChecker.IsUpToDated(FileManager.AppVersionCode, appVersionCodeStr);
				}
				ProcessSync();
			}
		} else if (mContentUpdateStatus == ContentUpdateState.CHECK_CONTENT_VERSION) {
			if(mDLC_ContentVersionTxt.DownloadStatus == DLC_DownloadStatus.DOWNLOADED) {
				// If the stored content version is current against the server's, the downloaded
				// version file is discarded and the scene loads. Otherwise the server version is
				// recorded and a full content download from the server starts.
				if(VersionChecker.IsUpToDated(mCurrentVersionStr, mDLC_ContentVersionTxt.Downloader.text)) 
				{
					Debug.Log("is up-to-date");
					FileManager.ContentVersionCode = mCurrentVersionStr;
					mDLC_ContentVersionTxt.DeleteTempFile();
					CompleteChecking();
					return;
				} else {
					Debug.Log("not up-to-date");
					// ContentVersionCode takes the server version as soon as the download starts,
					// but the version file on disk changes only once the content is SAVED.
					FileManager.ContentVersionCode = mDLC_ContentVersionTxt.Downloader.text;
					mContentUpdateStatus = ContentUpdateState.DOWNLOADING_CONTENT;
					StartDownload(false);
				}
			} else if(mDLC_ContentVersionTxt.DownloadStatus == DLC_DownloadStatus.DOWNLOAD_ERROR) {
				Debug.Log("Download Error: Content Version Txt");
				CompleteChecking();
				return;
			}
		} else if(mContentUpdateStatus == ContentUpdateState.DOWNLOADING_CONTENT) {
			// Stall timer: it adds frame time while progress is unchanged and resets to zero on
			// any change.
			if(mPreviousDownloadProgress == mDLCManager.DownloadProgress) {
				mTimer += Time.deltaTime;
			} else {
				mTimer = 0f;
			}
			mPreviousDownloadProgress = mDLCManager.DownloadProgress;
			
			// The server version file is written only after every content file is saved. If the
			// download stops early, the old version stays on disk and the next launch checks
			// again.
			if(mDLCManager.mDLC_DownloadStatus == DLCManager_DownloadState.SAVED) {
				mDLC_ContentVersionTxt.SaveDownloadedFile();
				CompleteChecking();
			} else if(mDLCManager.mDLC_DownloadStatus == DLCManager_DownloadState.DOWNLOADED_WITH_ERROR) {
				mContentUpdateStatus = ContentUpdateState.DOWNLOAD_ERROR;
			}
		} else if(mContentUpdateStatus == ContentUpdateState.COPYING_CONTENT) {
			// In copy mode the version file is part of the manager's batch; it is saved here once
			// the bundled files are read, and the component then waits for the manager to report
			// SAVED.
			if(mDLCManager.mDLC_DownloadStatus == DLCManager_DownloadState.DOWNLOADED) {
				mDLC_ContentVersionTxt.SaveDownloadedFile();
				mContentUpdateStatus = ContentUpdateState.SAVING_COPIED_CONTENT;
			} else if(mDLCManager.mDLC_DownloadStatus == DLCManager_DownloadState.DOWNLOADED_WITH_ERROR) {
				mContentUpdateStatus = ContentUpdateState.DOWNLOAD_ERROR;
			}
		} else if(mContentUpdateStatus == ContentUpdateState.SAVING_COPIED_CONTENT) {
			// After the copy, ProcessSync runs again; the saved version now matches the bundled
			// one, so the flow moves on to the server check.
			if(mDLCManager.mDLC_DownloadStatus == DLCManager_DownloadState.SAVED) {	
				ProcessSync();
			}
		}
	}

	void OnGUI() {
		GUI.DrawTexture(mMainMenuLogoRect, m_MainMenuLogo);
		if(mContentUpdateStatus == ContentUpdateState.CHECK_CONTENT_VERSION || mContentUpdateStatus == ContentUpdateState.DOWNLOADING_APP_VERSION) {
			GUI.Label(mContentUpdateRect, "Checking Updates", mLoadingLabelStyle);
		} else if(mContentUpdateStatus == ContentUpdateState.COPYING_CONTENT) {
			GUI.Label(mContentUpdateRect, "Initializing", mLoadingLabelStyle);
		} else if(mContentUpdateStatus == ContentUpdateState.SAVING_COPIED_CONTENT) {
			GUI.Label(mContentUpdateRect, "Initializing", mLoadingLabelStyle);
		} else if(mContentUpdateStatus == ContentUpdateState.DOWNLOADING_CONTENT) {
			// The percentage is truncated, e.g. a progress of 0.456 shows "Synchronizing 45%".
			GUI.Label(mContentUpdateRect, "Synchronizing "+((int)(mDLCManager.DownloadProgress*100)).ToString()+"%", mLoadingLabelStyle);

			if(mTimer > mTimeLimit) {
				if(GUI.Button(mSkipButtonRect, string.Empty, mainMenuGUISkin.GetStyle("SkipButton"))) {
					CompleteChecking();
				}
			}
		} else if(mContentUpdateStatus == ContentUpdateState.DOWNLOADED_ALL_CONTENT){
			GUI.Label(mContentUpdateRect, "Finalizing", mLoadingLabelStyle);
		} else if(mContentUpdateStatus == ContentUpdateState.DOWNLOAD_ERROR) {
			GUI.Label(mContentUpdateRect, "Connection Error", mLoadingLabelStyle);

			if(GUI.Button(mSkipButtonRect, string.Empty, mainMenuGUISkin.GetStyle("SkipButton"))) {
					CompleteChecking();
			}

			// The Retry button sits directly above Skip and has the same size.
			Rect retryButtonRect = new Rect(mSkipButtonRect.x, mSkipButtonRect.y-mSkipButtonRect.height, mSkipButtonRect.width, mSkipButtonRect.height);
			if(GUI.Button(retryButtonRect, string.Empty, mainMenuGUISkin.GetStyle("RetryButton"))) {
					// Retry calls StartDownload again, which adds another
					// DownloadableContentManager component and replaces mDLCManager with it.
					mContentUpdateStatus = ContentUpdateState.DOWNLOADING_CONTENT;
					StartDownload(false);
			}
		} else if(mContentUpdateStatus == ContentUpdateState.COMPLETED) {
			GUI.Label(mContentUpdateRect, "Loading...", mLoadingLabelStyle);
		}
	}

	/// <summary>
	/// Loads the saved content version and prepares the content-version file, then either copies
	/// the bundled content (no saved version) or compares with the bundled version first.
	/// </summary>
	private void ProcessSync() {
		mContentUpdateStatus = ContentUpdateState.CHECK_CONTENT_VERSION;
		
		mCurrentVersionStr = FileManager.LoadTxtFile(FileManager.AppendPathString(FileManager.DataFolderPath, FileManager.ContentVersionFileName));
		
		mDLC_ContentVersionTxt = new DownloadableContent();
		mDLC_ContentVersionTxt.FileName = FileManager.ContentVersionFileName;
		mDLC_ContentVersionTxt.DownloadPath = FileManager.ContentVersionURL;
		mDLC_ContentVersionTxt.FilePath = FileManager.DataFolderPath;
		mDLC_ContentVersionTxt.EstimatedSize_MB = 0.004f;
		mDLC_ContentVersionTxt.AutoSave = false;
		// A null result from LoadTxtFile means no saved version was found, so the bundled content
		// is copied into the data folder.
		if(mCurrentVersionStr == null) {
			Debug.Log("mCurrentVersionStr is null");
			mContentUpdateStatus = ContentUpdateState.COPYING_CONTENT;
			StartDownload(true);
		} else {
			Debug.Log("mCurrentVersionStr not null");
			StartCoroutine(LoadInAppContentVersionAndProcessDownload());
		}

	}

	IEnumerator LoadInAppContentVersionAndProcessDownload() {
		WWW www = new WWW(FileManager.AppendPathString(FileManager.StreamingAssetsFolderPath, FileManager.ContentVersionFileName));
		yield return www;
		if(www.error != null) {
			CheckConnectionAndProcessDownload();
		} else {
			string inAppContentVersionStr = www.text;
			
			// When the saved version is not up to date against the bundled one, the newer bundled
			// content is copied; otherwise the saved version is kept and the server is checked.
			if(!VersionChecker.IsUpToDated(mCurrentVersionStr, inAppContentVersionStr)) {
				Debug.Log("InAppContentVersion is newer");
				mContentUpdateStatus = ContentUpdateState.COPYING_CONTENT;
				StartDownload(true);
			} else {
				FileManager.ContentVersionCode = mCurrentVersionStr;
				CheckConnectionAndProcessDownload();
			}
		}
	}

	/// <summary>
	/// With no network the existing content is used and the scene loads; otherwise the
	/// content-version download starts and Update handles the result in CHECK_CONTENT_VERSION.
	/// </summary>
	void CheckConnectionAndProcessDownload() {
		if(Application.internetReachability == NetworkReachability.NotReachable) {
			CompleteChecking();
		} else {
			StartCoroutine(mDLC_ContentVersionTxt.IStartDownload());
		}
	}

	/// <summary>
	/// COMPLETED makes OnGUI show "Loading..." while "mymain" loads.
	/// </summary>
	void CompleteChecking() {
		mContentUpdateStatus = ContentUpdateState.COMPLETED;
		Application.LoadLevel("mymain");
	}
	
	/// <summary>
	/// isCopyFile picks the source of every file: the StreamingAssets folders when true, the server
	/// URLs when false. All files go to DataFolderPath.
	/// </summary>
	void StartDownload(bool isCopyFile) {
		Debug.Log("isCopyFile: "+isCopyFile);
		
		mDLCManager = gameObject.AddComponent<DownloadableContentManager>();
		
		if(isCopyFile) {
			mDLC_ContentVersionTxt.DownloadPath = FileManager.StreamingAssetsFolderPath;
		} else {
			mDLC_ContentVersionTxt.DownloadPath = FileManager.ContentVersionURL;
		}
		
		mDLC_xmlInfo = new DownloadableContent();
		mDLC_xmlInfo.FileName = FileManager.ContentXMLFileName;
		if(isCopyFile) {
			mDLC_xmlInfo.DownloadPath = FileManager.StreamingAssetsFolderPath;
		} else {
			mDLC_xmlInfo.DownloadPath = FileManager.XmlURL;
		}
		
		mDLC_xmlInfo.FilePath = FileManager.DataFolderPath;
		mDLC_xmlInfo.EstimatedSize_MB = 0.05f;

		mDLC_1stDataSet = new DownloadableContent();
		mDLC_1stDataSet.FileName = FileManager.Dataset01DataFileName;
		if(isCopyFile) {
			mDLC_1stDataSet.DownloadPath = FileManager.StreamingAssetsQcarFolderPath;
		} else {
			mDLC_1stDataSet.DownloadPath = FileManager.DataSetsURL;
		}
		
		mDLC_1stDataSet.FilePath = FileManager.DataFolderPath;
		mDLC_1stDataSet.EstimatedSize_MB = 6.0f;

		mDLC_1stDataXml = new DownloadableContent();
		mDLC_1stDataXml.FileName = FileManager.Dataset01XMLFileName;
		if(isCopyFile) {
			mDLC_1stDataXml.DownloadPath = FileManager.StreamingAssetsQcarFolderPath;
		} else {
			mDLC_1stDataXml.DownloadPath = FileManager.DataSetsURL;
		}
		
		mDLC_1stDataXml.FilePath = FileManager.DataFolderPath;
		mDLC_1stDataXml.EstimatedSize_MB = 0.006f;

		mDLC_2ndDataSet = new DownloadableContent();
		mDLC_2ndDataSet.FileName = FileManager.Dataset02DataFileName;
		if(isCopyFile) {
			mDLC_2ndDataSet.DownloadPath = FileManager.StreamingAssetsQcarFolderPath;
		} else {
			mDLC_2ndDataSet.DownloadPath = FileManager.DataSetsURL;
		}
		
		mDLC_2ndDataSet.FilePath = FileManager.DataFolderPath;
		mDLC_2ndDataSet.EstimatedSize_MB = 6.0f;
		
		mDLC_2ndDataXml = new DownloadableContent();
		mDLC_2ndDataXml.FileName = FileManager.Dataset02XMLFileName;
		if(isCopyFile) {
			mDLC_2ndDataXml.DownloadPath = FileManager.StreamingAssetsQcarFolderPath;
		} else {
			mDLC_2ndDataXml.DownloadPath = FileManager.DataSetsURL;
		}
		mDLC_2ndDataXml.FilePath = FileManager.DataFolderPath;
		mDLC_2ndDataXml.EstimatedSize_MB = 0.006f;
		
		mDLC_HuntGameJson = new DownloadableContent();
		mDLC_HuntGameJson.FileName = "huntgames.json";
		if(isCopyFile) {
			mDLC_HuntGameJson.DownloadPath = FileManager.StreamingAssetsQcarFolderPath;
		} else {
			mDLC_HuntGameJson.DownloadPath = FileManager.HuntGamesDataJsonURL;
		}
		
		mDLC_HuntGameJson.FilePath = FileManager.DataFolderPath;
		mDLC_HuntGameJson.EstimatedSize_MB = 0.006f;
		
		// The version file joins the batch only when copying; in server mode it has already been
		// downloaded in CHECK_CONTENT_VERSION and is saved from Update.
		if(isCopyFile)
			mDLCManager.AddNewDLC(mDLC_ContentVersionTxt);
		mDLCManager.AddNewDLC(mDLC_xmlInfo);

		mDLCManager.AddNewDLC(mDLC_1stDataSet);
		mDLCManager.AddNewDLC(mDLC_1stDataXml);

		mDLCManager.AddNewDLC(mDLC_2ndDataSet);
		mDLCManager.AddNewDLC(mDLC_2ndDataXml);
		mDLCManager.AddNewDLC(mDLC_HuntGameJson);
		
		// After the downloads start, Update and OnGUI track the batch only through
		// DownloadProgress and mDLC_DownloadStatus.
		mDLCManager.StartDownloadAllByParallel();
	}

}
