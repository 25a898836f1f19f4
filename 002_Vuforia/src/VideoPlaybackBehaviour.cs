/*
 * The video shown on an image target. run takes up m_path, the video's URL, and its file name;
 * StartDownload fetches it once into the Video folder, showing its progress on ConnectingText, and
 * VideoPlayer plays that local copy (a plain file path in m_path is played where it is). The target's
 * handler sets the focus while the target is in view and reads CurrentState to pause and unload the
 * video once it is lost.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using Vuforia;

public class VideoPlaybackBehaviour : MonoBehaviour
{
	public string m_path;
	public string mVideoName;
	public bool repeat = false;

	private VideoPlayerHelper mVideoPlayer;
	/// <summary>
	/// The m_path that run last took up; StartDownload runs again when m_path has changed since.
	/// </summary>
	private string mRunPath;
	private string mLocalPath;
	private string mDownloadingPath;
	private bool mIsDownloaded = false;
	private bool mIsFocusing = false;

	public VideoPlayerHelper VideoPlayer
	{
		get
		{
			if (mVideoPlayer == null)
			{
				mVideoPlayer = new VideoPlayerHelper();
			}
			return mVideoPlayer;
		}
	}

	public VideoPlayerHelper.MediaState CurrentState
	{
		get { return VideoPlayer.GetStatus(); }
	}

	public bool IsFocusing
	{
		get { return mIsFocusing; }
	}

	/// <summary>
	/// Takes up m_path: the file name is its last segment, and the local copy lives in the Video folder.
	/// </summary>
	public void run()
	{
		mRunPath = m_path;
		string[] segments = m_path.Split('/');
		mVideoName = segments[segments.Length - 1];
		if (m_path.Contains("://"))
		{
			mLocalPath = FileManager.AppendPathString(FileManager.VideoFolderPath, mVideoName);
		}
		else
		{
			mLocalPath = m_path;
		}
		mIsDownloaded = File.Exists(mLocalPath);
		VideoPlayer.SetFilename(mLocalPath);
	}

	/// <summary>
	/// Downloads the video unless the local copy is already there or on its way.
	/// </summary>
	public void StartDownload()
	{
		if (m_path != mRunPath)
		{
			run();
		}
		if (mIsDownloaded || mDownloadingPath == mLocalPath)
		{
			return;
		}
		if (!m_path.Contains("://"))
		{
			Debug.Log("Video file not found: " + m_path);
			return;
		}
		StartCoroutine(Download(m_path, mLocalPath));
	}

	IEnumerator Download(string url, string localPath)
	{
		mDownloadingPath = localPath;
		Debug.Log("Downloading video: " + url);
		if (ConnectingText.instance != null)
		{
			ConnectingText.instance.Enable();
		}

		WWW www = new WWW(url);
		while (!www.isDone)
		{
			if (ConnectingText.instance != null)
			{
				ConnectingText.instance.UpdatePercentage((int)(www.progress * 100));
			}
			yield return null;
		}

		if (mDownloadingPath == localPath)
		{
			mDownloadingPath = null;
		}
		if (www.error != null)
		{
			// A later StartDownload tries again.
			Debug.Log("Video download failed: " + www.error);
			if (ConnectingText.instance != null)
			{
				ConnectingText.instance.Disable();
			}
			yield break;
		}

		Directory.CreateDirectory(FileManager.VideoFolderPath);
		File.WriteAllBytes(localPath, www.bytes);
		Debug.Log("Downloaded video: " + localPath);
		if (localPath == mLocalPath)
		{
			mIsDownloaded = true;
		}
	}

	public bool isDownloaded()
	{
		return mIsDownloaded;
	}

	/// <summary>
	/// True while the target is in view; a download that finishes out of view is not loaded.
	/// </summary>
	public void setFocusing(bool focusing)
	{
		mIsFocusing = focusing;
	}
}
