/*
 * Gives this object's material the Unlit/Transparent shader, a white tint and the texture named by
 * ICon. On Android and iOS it looks in Resources/Icon first, then in an Icon folder under
 * persistentDataPath, and uses a fixed fallback icon resource if the file is missing or fails to
 * decode. On other platforms it only tries the Resources lookup.
 */
using UnityEngine;

public class SelectIcon : MonoBehaviour {

	// Use this for initialization
	public string ICon;
	private Texture2D texture;
	void Start () {
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if (ICon == null) {
				return;
			}
			texture = Resources.Load("Icon/"+ICon) as Texture2D;
			if(texture == null)
			{
				string iconPath = Application.persistentDataPath + "/Icon/" + ICon;
				byte[] pngBytes = System.IO.File.Exists(iconPath) ? System.IO.File.ReadAllBytes(iconPath) : null;
				// load into a texture
				texture=new Texture2D(128,128);

				// LoadImage resizes the 128x128 texture to the decoded image. If there are no
				// bytes or decoding fails, the temporary texture is destroyed before the fallback
				// is loaded.
				if(pngBytes == null || !texture.LoadImage(pngBytes))
				{
					Destroy(texture);
					texture = Resources.Load("Icon/"+"evvato_button_02") as Texture2D;
				}
			}

			this.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/Transparent");
			this.GetComponent<Renderer>().material.color = Color.white;
			this.GetComponent<Renderer>().material.mainTexture = texture;
		} else {
			if (ICon == null) {
				return;
			}
			this.GetComponent<Renderer>().material.color = Color.white;
			Texture iconTexture = Resources.Load("Icon/"+ICon) as Texture;
			this.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/Transparent");
			this.GetComponent<Renderer>().material.mainTexture = iconTexture;
		}
	}
			
	
	// Update is called once per frame
	void Update () {
		
	}


}
