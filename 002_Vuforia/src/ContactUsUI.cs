using UnityEngine;

public class ContactUsUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	public void BackButtonTapped() {
		Application.LoadLevel("mymain");
	}
	public void EmailButtonTapped() {
		Application.OpenURL("mailto:marketing%40mail.example?subject=Enquires");
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyUp(KeyCode.Escape)){
			Application.LoadLevel("mymain");
		}
	}
}
