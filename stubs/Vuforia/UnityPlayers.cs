// Stand-in for the AR SDK's platform players that the AR camera picks from (they only name the
// platform here) and for its runtime checks: the SDK is on and this is not the editor's play mode.
namespace Vuforia
{
    public interface IUnityPlayer
    {
    }

    public class AndroidUnityPlayer : IUnityPlayer
    {
    }

    public class IOSUnityPlayer : IUnityPlayer
    {
    }

    public class PlayModeUnityPlayer : IUnityPlayer
    {
    }

    public class NullUnityPlayer : IUnityPlayer
    {
    }

    public static class QCARRuntimeUtilities
    {
        public static bool IsPlayMode()
        {
            return false;
        }

        public static bool IsQCAREnabled()
        {
            return true;
        }
    }
}
