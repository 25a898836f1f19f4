using UnityEngine;
using UnityEngine.UI;
using System.IO;

/// <summary>
/// One history row: DeleteSelf deletes the file at VideoURL from disk, then destroys the row's
/// GameObject.
/// </summary>
public class HistoryVideo : MonoBehaviour
{
	public Text VideoLabel;
	public Button DeleteButton;

	private string mVideoURL;

	public string VideoURL
	{
		get { return mVideoURL; }
		set { mVideoURL = value; }
	}

	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
	}

	public void DeleteSelf()
	{
		File.Delete(VideoURL);
		Destroy(gameObject);
	}
}
