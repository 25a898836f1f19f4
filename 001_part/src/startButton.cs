/*
 * Loads the "loading" scene when a touch begins inside this object's GUITexture.
 */
using System;
using UnityEngine;

[Serializable]
public class startButton : MonoBehaviour
{
	public GUITexture button;
	public startButton() {}
	
	public virtual void Update()
	{
		foreach (Touch touch in Input.touches){
			bool hit = button.HitTest(touch.position);
			// Hit-testing runs for every touch, but only the Began phase triggers loading.
			if (touch.phase==TouchPhase.Began){
				if (hit){
					
				               	Debug.Log("ButtonGUI Clicked");
						Application.LoadLevel ("loading");
        		}
    		}
		}
	}
	
	public virtual void Start()
	{
		// Replaces any texture assigned in the inspector.
		button = GetComponent<GUITexture>();
	}
	
	public virtual void Main()
	{
	}
}
