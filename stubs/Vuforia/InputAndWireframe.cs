// Stand-in for the AR SDK's input controller flag (set when the GUI took a touch) and its wireframe
// behaviour (drawing lines is not done here; only its enabled state matters).
using UnityEngine;

namespace Vuforia
{
    public static class InputController
    {
        public static bool GUIInput { get; set; }
    }

    public class WireframeBehaviour : MonoBehaviour
    {
    }
}
