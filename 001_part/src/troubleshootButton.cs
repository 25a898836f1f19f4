/*
 * Loads the "troubleshoot" scene when a touch begins inside this object's GUITexture, first
 * tinting the button 0.3 gray.
 */
using System;
using UnityEngine;

[Serializable]
public class troubleshootButton : MonoBehaviour
{
	public GUITexture button;
	public troubleshootButton() {}
	
	public virtual void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			bool hit = button.HitTest(touch.position);
			if (touch.phase==TouchPhase.Began)
			{
				if (hit)
				{
					button.color = new Color(0.3f,0.3f,0.3f);
					Application.LoadLevel("troubleshoot");
				}
			}
		}
	}
	public virtual void Start()
	{
		// Update hit-tests against this texture, so Start must have filled it first.
		button = GetComponent<GUITexture>();
	}
	
	public virtual void Main()
	{
	}
}
