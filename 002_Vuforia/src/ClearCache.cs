/*
 * Deletes every top-level file in the persistent data folder except those named
 * fbscreenshot.png or shader. It runs at start, whenever the app pauses and when the object is
 * destroyed; resuming does nothing.
 */
using UnityEngine;
using System.IO;

public class ClearCache : MonoBehaviour
{
	void Start () 
	{
		clearCacheFunction ();
	}

	void Update ()
	{
						
	}

	void OnApplicationPause (bool pause)
	{
		if (pause == false)
		{
			if (Application.internetReachability == NetworkReachability.NotReachable) 
			{

			}
		}
		else 
		{
			clearCacheFunction ();
		}
	}

	void OnDestroy ()
	{
		clearCacheFunction ();
	}

	void clearCacheFunction()
	{
		DirectoryInfo dir = new DirectoryInfo (Application.persistentDataPath);
		// GetFiles returns only files at the top level, so subfolders such as Video and their
		// saved videos are never touched.
		FileInfo[] info = dir.GetFiles("*.*");
		
		foreach (FileInfo f in info)
		{
			if (f.Name != "fbscreenshot.png" && f.Name != "shader")
			{
				File.Delete (Application.persistentDataPath + "/" + f.Name);
			}
		}
	}
}
