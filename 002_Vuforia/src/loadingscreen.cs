using UnityEngine;

public class loadingscreen : MonoBehaviour {

	// Use this for initialization
	void Start () {

		Application.LoadLevelAsync ("ver1");

	}

	// Update is called once per frame
	void Update () {
		
	}
}
