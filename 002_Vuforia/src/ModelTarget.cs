/*
 * A MonoBehaviour whose Start and Update do no work.
 */
using UnityEngine;

public class ModelTarget : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
