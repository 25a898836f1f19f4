/*
 * Records Application.persistentDataPath in Start and builds folder paths under it; Load only
 * writes the combined path to the Unity console.
 */
using UnityEngine;

public class IOManager : MonoBehaviour {
	static string StoragePath;


	public static string CurrentCountryFileName = "currentcountry.txt";
	public static string MYS_FolderName         = "MYS";
	public static string THA_FolderName         = "THA";


	void Start () {
		StoragePath = Application.persistentDataPath;
	}
	

	void Update () {
	}

	public static  void  Load(string folderName) {
		Debug.Log(StoragePath+"/"+folderName);
	}


	public static bool IsFileExist(string folderName) {
		return false;
	}
}
