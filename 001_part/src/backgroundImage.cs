/*
 * Does nothing at runtime: Start, Update and Main all have empty bodies.
 */
using System;
using UnityEngine;

[Serializable]
public class backgroundImage : MonoBehaviour
{
	public backgroundImage() {}
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
