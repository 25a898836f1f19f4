/*
 * Downloads, saves and parses JSON text, and names the JSON keys as constants. StartDownloadJson
 * is a coroutine that must be run with StartCoroutine. It passes the response text to the success
 * callback or calls the error callback, never both. SaveJson writes into
 * FileManager.DataFolderPath, the persistent root.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using SimpleJSON;

public class JSONManager : MonoBehaviour 
{
    public const string Key_HuntGames = "hunt_games";
    public const string Key_PrizeStatus = "prize_status";
    public const string Key_IsCompleted = "is_completed";
    public const string Key_Hunts = "hunts";
    public const string Key_Name = "name";
    public const string Key_Id = "id";
    public const string Key_Username = "username";
    public const string Key_Email = "email";
    public const string Key_Prizes = "prizes";
    public const string Key_BySequence = "by_sequence"; 
    public const string Key_Sequence = "sequence"; 

    public delegate void CallbackWithStrng(string parameter);
    
   // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public static IEnumerator StartDownloadJson(string _url, CallbackWithStrng _callback, CallbackFunction _errorFunction)
    {
        WWW www = new WWW(_url);
        
        yield return www;
        
        if (www.error != null) {
            
            Debug.Log("Load Json Error" + www.error);
            _errorFunction.Invoke();
        }
        else {
            
            _callback.Invoke(www.text);
        }

        www.Dispose();
    }

    public static void SaveJson(string _fileName, string _jsonStr)
    {
        // Open file
        string filePath = FileManager.AppendPathString(FileManager.DataFolderPath, _fileName);
        // The JSON is first written to a .temp file beside the target and only then swapped in, so
        // a failed write leaves the previous file untouched; WriteLine adds a trailing newline.
        string tempfilePath = filePath + ".temp";
        StreamWriter sw = File.CreateText (tempfilePath);
        sw.WriteLine(_jsonStr);
        sw.Close ();
        
        // If file exist -> delete it 
        if (System.IO.File.Exists(filePath)) 
        {
            // File.Move does not overwrite an existing file, so the old one must be removed before
            // the rename.
            System.IO.File.Delete(filePath);
        }

        // Rename tempfile
        System.IO.File.Move(tempfilePath, filePath);
    }

    public static JSONNode ParseJson(string _jsonStr)
    {
        return JSON.Parse(_jsonStr);      
    }
    
    public static string CleanStringForUrl(string _string)
    {
        if (_string == null) return null;

        // Only spaces are encoded, e.g. "Old Town" becomes "Old%20Town"; other reserved characters
        // pass through unchanged.
        return _string.Replace(" ", "%20");
    }

    public static void SetContent(string _key, object _content)
    {
       
    }

}
