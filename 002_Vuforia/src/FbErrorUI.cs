using UnityEngine;

public class FbErrorUI : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (Input.GetKeyUp(KeyCode.Escape))
		{
			Application.LoadLevel("FbLogin");
		}
	}

	public void GoToMain()
	{	
		Application.LoadLevel("mymain");
	}

	public void GoToFbLogin()
	{	
		Application.LoadLevel("FbLogin");
	}
}
