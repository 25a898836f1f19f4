/*
 * Lists the files in the video folder at startup and deletes a video on request, matching its
 * exact file name. DeletingVideo needs Start to have set the shared directory first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class DeleteVideo : MonoBehaviour {

	public static List<string> filename;
	static DirectoryInfo dir;

	void Start ()
	{
		filename = new List<string>();

		dir = new DirectoryInfo(FileManager.VideoFolderPath);
		FileInfo[] info = dir.GetFiles("*.*");
		foreach (FileInfo f in info)
		{
			filename.Add(f.Name);
		}
	}

	public static void DeletingVideo(string videoname){
		FileInfo[] info = dir.GetFiles("*.*");
		foreach (FileInfo f in info)
		{
			if(f.Name == videoname){
				File.Delete(FileManager.AppendPathString(FileManager.VideoFolderPath,videoname));
			}
		}
	}

	void Update () {
	
	}
}
