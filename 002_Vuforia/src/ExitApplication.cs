/*
 * Quits the application when the Escape key is released.
 */
using UnityEngine;

public class ExitApplication : MonoBehaviour {

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

}
