/*
 * On Awake, picks a player implementation for the running platform: Android, iOS, play mode in the
 * editor, or a null player otherwise. It passes that player to the base class and then adds
 * ComponentFactoryStarterBehaviour, whose own Awake installs the behaviour component factory.
 */
using UnityEngine;

namespace Vuforia
{
    public class QCARBehaviour : QCARAbstractBehaviour
    {
        protected void Awake()
        {
            IUnityPlayer platformPlayer = new NullUnityPlayer();

            if (Application.platform == RuntimePlatform.Android)
            {
                platformPlayer = new AndroidUnityPlayer();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                platformPlayer = new IOSUnityPlayer();
            }
            else if (QCARRuntimeUtilities.IsPlayMode())
            {
                platformPlayer = new PlayModeUnityPlayer();
            }

            SetUnityPlayerImplementation(platformPlayer);
            gameObject.AddComponent<ComponentFactoryStarterBehaviour>();
        }
    }
}
