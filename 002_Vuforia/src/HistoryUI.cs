/*
 * Builds the history page. It appends the content version to a label, then adds one row, made from
 * the video field prefab, under the content panel for each file in FileManager.VideoFolderPath.
 * Each row shows a short label and holds the file's full path for deletion. Escape or GoToMain
 * loads mymain.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;

public class HistoryUI : MonoBehaviour
{
	public Text m_ContentVersionText;
	public GameObject m_ContentPanelObject;
	public GameObject m_VideoFieldObject;

	private DirectoryInfo mDir;

	// Use this for initialization
	void Start()
	{
        // Appends to the label's existing text, so the inspector text works as a prefix.
        m_ContentVersionText.text += FileManager.ContentVersionCode;

		// Load all video file and add it to list
		// Make sure all file exist
		try
		{
            mDir = new DirectoryInfo(FileManager.VideoFolderPath);
			if (mDir.Exists)
			{
				FileInfo[] info = mDir.GetFiles("*.*");
				
				foreach (FileInfo file in info)
				{
					// Add video field to the history page
					AddVideoField(file.Name);
				}
			}
		}
		catch (UnityException e)
		{
			Debug.Log("Error Retrieving Video File");
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			GoToMain();
		}
	}

	public void GoToMain()
	{
		Application.LoadLevel("mymain");
	}

	private void AddVideoField(string videoFullName)
	{
		// Instantiate model
		GameObject videoObj = Instantiate(m_VideoFieldObject);
		HistoryVideo video = videoObj.GetComponent<HistoryVideo>();
		video.VideoLabel.text = GetShortVideoLabel(videoFullName);
        video.VideoURL = FileManager.AppendPathString(FileManager.VideoFolderPath, videoFullName);
		
		videoObj.transform.SetParent(m_ContentPanelObject.transform);

		// Reset scale of object
		ResetObjectSize(videoObj);
	}

	private void ResetObjectSize(GameObject go)
	{
		RectTransform goRect = go.GetComponent<RectTransform>();
		// SetParent keeps the world transform, so the local scale can change under a scaled
		// canvas; forcing 1 restores the prefab's own size.
		goRect.localScale = new Vector3(1, 1, 1);
	}

	private string GetShortVideoLabel(string videoFullName)
	{
		string retVal = string.Empty;

		// Keeps the text after the last '-' and splits it on '_', dropping the last piece.
		// "abc-city_tour_clip.mp4" gives city, tour, clip.mp4 and the label " city  tour "; a name
		// with no '_' gives an empty label.
		string[] parts = videoFullName.Split('-');
		string[] wordParts = parts[parts.Length -1].Split('_');

		for (int i = wordParts.Length; i > 1; i--)
		{
			retVal += " " + wordParts[wordParts.Length - i] + " ";
		}

		return retVal;
	}
}
