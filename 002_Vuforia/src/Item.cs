/*
 * Pairs a name with a sprite icon, marked serializable so Unity can store and edit it inside
 * serialized fields.
 */
using System;
using UnityEngine;


[Serializable]
public class Item
{
	public string name;
	public Sprite icon;
}
