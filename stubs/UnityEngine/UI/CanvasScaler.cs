// Stand-in for the engine's UnityEngine.UI.CanvasScaler: only its type is used (an inspector field).
namespace UnityEngine.UI
{
    public class CanvasScaler : MonoBehaviour
    {
    }
}
