/*
 * Logs every file path under the application's data folder at startup, listing each folder's own
 * files before recursing depth-first into its subfolders.
 */
using UnityEngine;
using System.IO;

public class FileBrowser : MonoBehaviour {

	void Start () {
		ProcessFolder (Application.dataPath);
	}

	void Update () {

	}

	void ProcessFolder(string f){
		Debug.Log ("Folder: " + f);
		string[] files = Directory.GetFiles(f);
		foreach(string file in files){
			Debug.Log ("File: " + file);
		}
		string[] dirs = Directory.GetDirectories(f);
		foreach(string d in dirs){
			ProcessFolder(d);
		}
	}

}
