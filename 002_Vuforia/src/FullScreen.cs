/*
 * Sizes the attached GUITexture to fill the screen except a top strip three-twentieths of the
 * screen width tall.
 */
using UnityEngine;

public class FullScreen : MonoBehaviour 
{
	private GUITexture screenFrame;

	public FullScreen()
	{
	}

	void Start ()
	{ 
		float titleBarHeight = Screen.width*3/20;//60 pixels downloaded picture size

		screenFrame = GetComponent<GUITexture>(); //reference to GUITexture	
		screenFrame.pixelInset = new Rect(-Screen.width/2,-Screen.height/2+titleBarHeight,Screen.width,Screen.height-titleBarHeight);
	}
	 
	void OnGUI ()
	{
	}
}
