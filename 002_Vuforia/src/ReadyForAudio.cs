using UnityEngine;

public class ReadyForAudio : MonoBehaviour {

	public AudioSource FoundAudio;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
