/*
 * Loads the "mymain" scene when a touch begins inside this object's GUITexture, tinting it dark
 * gray first; Start fetches the texture that Update hit-tests.
 */
using UnityEngine;

[System.Serializable]
public class backButton : MonoBehaviour {
	public GUITexture button;
	
	public backButton () {
	}
	
	public virtual void Start () {
		button = GetComponent<GUITexture>();
	}
	
	public virtual void Update () {
		foreach (Touch touch in Input.touches){
			bool hit = button.HitTest(touch.position);
			if (touch.phase==TouchPhase.Began){
				if (hit){
					button.color = new Color(0.3f,0.3f,0.3f);
          		 	Debug.Log("ButtonGUI Clicked");
		Application.LoadLevel("mymain");
        		}
    		}
		}
	}
	
	public virtual void Main () {
	}
}
