/*
 * Switches immediately to the scene at build index 1 when started.
 */
using UnityEngine;

public class LoadScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Application.LoadLevel(1);
	}
	
	// Update is called once per frame
	void Update () {
	}


}
