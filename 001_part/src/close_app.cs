/*
 * Calls Application.Quit on the frame the Escape key goes down.
 */
using System;
using UnityEngine;

[Serializable]
public class close_app : MonoBehaviour
{
	public close_app() {}
	public virtual void Update()
	{
	    if (Input.GetKeyDown("escape"))
	    Application.Quit();
	}
	
	public virtual void Main()
	{
	}
}
