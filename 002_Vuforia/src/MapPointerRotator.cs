/*
 * Turns a map pin every frame to face the same way as the main camera, keeping only its turn about
 * the vertical axis.
 */
using UnityEngine;

public class MapPointerRotator :MonoBehaviour
{

    GameObject m_Camera;

    // Use this for initialization
    void Start ()
    {
        // Found once by the MainCamera tag; Update needs such an object to exist.
        m_Camera = GameObject.FindGameObjectWithTag("MainCamera");
    }
	
	// Update is called once per frame
	void Update ()
	{
        transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward , Vector3.up);
	    // Keeps only the y and w parts, so the pin loses any tilt and stays upright.
	    transform.rotation = new Quaternion(0, transform.rotation.y, 0, transform.rotation.w);
    }
}
