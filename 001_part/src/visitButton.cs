/*
 * Opens the store website when a touch begins inside this object's GUITexture, tinting the button
 * dark gray as press feedback.
 */
using System;
using UnityEngine;

[Serializable]
public class visitButton : MonoBehaviour
{
	public GUITexture button;
	private bool buttonPressed = false;
	public visitButton() {}
	public virtual void Start()
	{
		button = GetComponent<GUITexture>();
	}
	
	public virtual void Update()
	{
		// The 0.3 press tint is raised to 0.5 gray on the next frame and the flag is cleared, so
		// the darker shade shows for one frame.
		if (buttonPressed==true){
				button.color = new Color(0.5f,0.5f,0.5f);
				buttonPressed=false;
				}
		foreach (Touch touch in Input.touches){
			bool hit = button.HitTest(touch.position);
			if (touch.phase==TouchPhase.Began){
				if (hit){
					button.color = new Color(0.3f,0.3f,0.3f);
					buttonPressed = true;
			        Debug.Log("ButtonGUI Clicked");
		            Application.OpenURL("http://www.store.example");
        		}
    		}
		}	
	}
	
	public virtual void Main()
	{
	}
}
