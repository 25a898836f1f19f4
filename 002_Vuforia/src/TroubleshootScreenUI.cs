/*
 * Returns to the "mymain" scene from the Escape (Android back) key or a button, and opens a mail
 * client to support.
 */
using UnityEngine;

public class TroubleshootScreenUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyUp(KeyCode.Escape)) {
			Application.LoadLevel("mymain");	
		}
	}

	public void BackButtonTapped(){
		Application.LoadLevel("mymain");
	}
	
	public void EmailButtonTapped(){
		Application.OpenURL("mailto:helpdesk%40support.example");
	}
}
