/*
 * Turns its GUITexture grey when a touch begins inside it; nothing here restores the colour.
 */
using UnityEngine;
 
public class ShareToFriends : MonoBehaviour
{
	private GUITexture button;
	void Start()
	{
		button = (GUITexture)GetComponent(typeof(GUITexture));
	}
	
	void Update()
	{
		foreach(Touch touch in Input.touches){
			bool hitTest = button.HitTest(touch.position);
			if (touch.phase == TouchPhase.Began && hitTest)
			{
				button.color = new Color(0.3f, 0.3f, 0.3f);
			}
		}
	}
}
