/*
 * Scenes of the content sync, the history page and the offline videos by country.
 */
using UnityEngine;

public static partial class Scenes
{
    static void RegisterContentScenes()
    {
        Host.RegisterScene("update", 1, BuildUpdate);
    }

    static void BuildUpdate()
    {
        GameObject update = Make("ContentUpdate");
        update.AddComponent<ContentUpdate2>().m_MainMenuLogo = Art("logo", 512, 256);
        update.AddComponent<InitializeUI>().m_Spinner = Art("spinner", 64, 64);
    }
}
