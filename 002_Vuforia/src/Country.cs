/*
 * Holds one country's name, alpha-3 code, button label and video JSON URL, plus a list of offline
 * videos. Downloads and progress queries pass straight to the OfflineVideo at the given index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Country {
	
	private string m_Name;
	private string m_Alpha3CodeName;
	private string m_ButtonStr;
	private string m_VideoJsonURL;

	private List<OfflineVideo> m_OfflineVideos;

	/// <summary>
	/// Only the four-argument constructor creates the offline video list.
	/// </summary>
	public Country() {
	}
	public Country(string name, string alpha3codename, string buttonstr, string videojson) {
		m_Name = name;
		m_Alpha3CodeName = alpha3codename;
		m_ButtonStr = buttonstr;
		m_VideoJsonURL = videojson;

		m_OfflineVideos = new List<OfflineVideo>();
	}

	public string Name {
		get { return m_Name;}
		set { m_Name = value;}
	}

	public string Alpha3CodeaName {
		get { return m_Alpha3CodeName;}
		set { m_Alpha3CodeName = value;}
	}

	public string ButtonString {
		get { return m_ButtonStr;}
		set { m_ButtonStr = value;}
	}

	public string VideoJsonURL {
		get { return m_VideoJsonURL;}
		set { m_VideoJsonURL = value;}
	}

	public void AddOfflineVideo(OfflineVideo offlinevideo) {
		m_OfflineVideos.Add(offlinevideo);
	}

	public int GetOfflineVideoCount() {
		return m_OfflineVideos.Count;
	}

	/// <summary>
	/// Returns OfflineVideo's download enumerator without running it, so the caller must drive it,
	/// e.g. with StartCoroutine; videoIndex must be below GetOfflineVideoCount().
	/// </summary>
	public IEnumerator StartDownloadVideo(int videoIndex, CallbackFunction callback) {
		return m_OfflineVideos[videoIndex].DownloadVideo(callback);
	}

	public float GetOfflineVideoDownloadProgress(int videoIndex) {
		return m_OfflineVideos[videoIndex].DownloadProgress();
	}
}
