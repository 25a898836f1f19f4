/*
 * Picks a pin texture from the chosen color and puts it on this object's material once, at start.
 */
using UnityEngine;

public class MapPointer : MonoBehaviour {

    public enum MapPointerColor
    {
        Red,
        Green,
        Blue
    };

    public string Url;

    public MapPointerColor PointerColor;

	// Use this for initialization
	void Start () {
        var pointerColorName = string.Empty;
        // Each color maps to a texture name loaded from a Resources folder, so Blue loads
        // gps_blue.
        switch (PointerColor)
        {
            case MapPointerColor.Blue:
                pointerColorName = "gps_blue";
                break;
            case MapPointerColor.Green:
                pointerColorName = "gps_green";
                break;
            case MapPointerColor.Red:
                pointerColorName = "gps_red";
                break;
        }
        var tex = Resources.Load(pointerColorName, typeof(Texture2D)) as Texture2D;
        // Reading material gives this renderer its own material copy, so only this pin changes.
        this.gameObject.GetComponent<Renderer>().material.mainTexture = tex;
	}	

	void Update () {

    }



}
