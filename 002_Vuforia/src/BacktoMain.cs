/*
 * When Escape is released, goes from the troubleshoot scene to advertise, and from any other scene
 * to mymain.
 */
using UnityEngine;

public class BacktoMain : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (Application.loadedLevelName == "troubleshoot") {
				Application.LoadLevel ("advertise");
			} else {
				Application.LoadLevel ("mymain");
			}
		}
	}
}
