using UnityEngine;
using System.Collections;
using System.IO;

public class OfflineVideo {
		
	/// <summary>
	/// Name of the video, a simple variable tag
	/// </summary>
	private string m_Name;

	/// <summary>
	/// Complete video URL
	/// </summary>
	private string m_URL;

	/// <summary>
	/// Check if the video already exists in the Persistent Data Storage
	/// </summary>
	private bool m_IsExist;

	/// <summary>
	/// Check if the video is downloaded
	/// </summary>
	private bool m_IsDownloaded;


	/// <summary>
	/// The m downloader.
	/// This object helps to automates the completion of the download
	/// and/or the completion of the download, tracks the progress
	/// </summary>
	private WWW m_Downloader;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="OfflineVideo"/> class.
	/// Default Remember to perform assignments
	/// </summary>
	public OfflineVideo ()
	{
		m_IsExist = false;
		m_IsDownloaded = false;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="OfflineVideo"/> class.
	/// Or with assignments right away	
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="url">URL.</param>
	public OfflineVideo(string name, string url)
	{
		m_Name = name;
		m_URL = url;
		
		m_IsExist = false;
		m_IsDownloaded = false;
	}

	public string Name
	{
		get{
			return m_Name;
		}
		set{
			m_Name = value;
		}
	}

	public string URL
	{
		get{
			return m_URL;
		}
		set{
			m_URL = value;
		}
	}

	public bool IsExist
	{
		get{
			return m_IsExist;
		}
		set{
			m_IsExist = value;
		}
	}

	public bool IsDownloaded
	{
		get{
			return m_IsDownloaded;
		}
		set{
			m_IsDownloaded = value;
		}
	}

	/// <summary>
	/// Gets the download progress of the download as float.
	/// A float value, range between 0 to 1
	/// If the file is located
	/// In the persistent data storage, it returns 1
	/// which represent Complete
	/// In the down progress, it will never return
	/// 1 but only approaching 1
	/// </summary>
	/// <returns>The progress.</returns>
	public float DownloadProgress()
	{
		if (IsDownloaded) {
			return 1f;
		}
		
		if (m_Downloader == null) {
			return 0f;
		}
		
		return m_Downloader.progress;
	}
	
	/// <summary>
	/// Downloads the video asynchrously
	/// Logs the error message if the download fails
	/// Calls back once the download has ended, saved or failed
	/// </summary>
	/// <param name="callback">Callback function.</param>
	public IEnumerator DownloadVideo(CallbackFunction callback)
	{
		m_Downloader = new WWW (m_URL);
		
		Debug.Log (m_URL);
			
		yield return m_Downloader;
		
		if (m_Downloader.error != null) {
			Debug.Log (m_Downloader.error);
		} else {
			IsDownloaded = true;
			string[] urlParts = m_URL.Split('/');
			Directory.CreateDirectory(FileManager.VideoFolderPath);
			File.WriteAllBytes(FileManager.AppendPathString(FileManager.VideoFolderPath, urlParts[urlParts.Length-1]), m_Downloader.bytes);
		}

		// Perform the action of downloaded callback
		callback();
	}
}
