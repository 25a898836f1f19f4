/*
 * Loads the "ver1" scene as soon as this component's Start runs; Update stays empty.
 */
using System;
using UnityEngine;

[Serializable]
public class loadingSceneScript : MonoBehaviour
{
	public GUITexture button;
	public loadingSceneScript() {}
	
	public virtual void Update()
	{
	}
	
	public virtual void Start()
	{
		Application.LoadLevel("ver1");
	}
	
	public virtual void Main()
	{
	}
}
