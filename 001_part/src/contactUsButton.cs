/*
 * Opens a mailto link with a troubleshooting subject when a touch begins inside this object's
 * GUITexture.
 */
using System;
using UnityEngine;

[Serializable]
public class contactUsButton : MonoBehaviour
{
	public GUITexture button;
	public contactUsButton() {}
	public virtual void Start()
	{
		button = GetComponent<GUITexture>();		
	}
	
	public virtual void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			bool hit = button.HitTest(touch.position);
			// Every touch is hit-tested each frame, but only the Began phase acts, so a held
			// finger opens the mail just once.
			if (touch.phase==TouchPhase.Began)
			{
				if (hit)
				{
					
				               	Debug.Log("ButtonGUI Clicked");
					Application.OpenURL("mailto:helpdesk%40store.example?subject=Troubleshooting");
				}
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
