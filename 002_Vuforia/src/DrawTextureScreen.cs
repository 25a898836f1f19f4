/*
 * Draws the assigned texture full-screen on each GUI pass, scaled to fit its own aspect ratio.
 */
using UnityEngine;

public class DrawTextureScreen : MonoBehaviour 
{
	public Texture aTexture;
	void OnGUI()
	{
		if (!aTexture) {
			Debug.LogError ("Assign a Texture in the inspector.");
			return;
		}
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), aTexture, ScaleMode.ScaleToFit, true, 0f);
	}
}
