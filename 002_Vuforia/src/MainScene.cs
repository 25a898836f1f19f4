/*
 * Initializes LoadingManager at start and loads scenes by name, showing LoadingManager first only
 * for "ver1".
 */
using UnityEngine;

public class MainScene : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
			LoadingManager.Initialize();


	}
	
	// Update is called once per frame
	void Update () {
	}


	public void OpenScene(string sceneName) {


		if(sceneName == "ver1")
		{
			LoadingManager.Show();
		}
		Application.LoadLevel(sceneName);
	}
}
