/*
 * Scenes of the Facebook sign-in, friends list, error screen and vouchers.
 */
using UnityEngine;

public static partial class Scenes
{
    static void RegisterFacebookScenes()
    {
        Host.RegisterScene("FbLogin", 4, () => Make("OpenFacebook", typeof(OpenFacebook)));
        Host.RegisterScene("FacebookTestScene", 5, () => Make("CloseFacebook", typeof(CloseFacebook)));
    }
}
