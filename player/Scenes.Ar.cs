/*
 * The AR scene.
 */
using UnityEngine;

public static partial class Scenes
{
    static void RegisterArScenes()
    {
        Host.RegisterScene("ver1", 3, () => { });
    }
}
