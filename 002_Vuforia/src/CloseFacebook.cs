/*
 * Draws a 200-pixel button at the top left that loads scene index 4.
 */
using UnityEngine;

public class CloseFacebook : MonoBehaviour
{


    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 200, 200), "Open Facebook"))
        {
            Application.LoadLevel(4);
        }
    }
}
