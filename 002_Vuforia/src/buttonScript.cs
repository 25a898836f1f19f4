/*
 * Has empty Start and Update methods, so attaching it adds no behaviour.
 */
using UnityEngine;

public class buttonScript : MonoBehaviour {
	
		
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
