/*
 * Draws a 200x200 button at the top-left of the screen that loads scene index 5.
 */
using UnityEngine;

public class OpenFacebook : MonoBehaviour {

	void OnGUI() {
		if (GUI.Button(new Rect(0, 0, 200, 200), "Open Facebook")) {
			Application.LoadLevel(5);
		}
	}
}
