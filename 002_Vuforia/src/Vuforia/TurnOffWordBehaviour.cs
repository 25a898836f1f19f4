/*
 * On Awake, when Vuforia is enabled, destroys the object's MeshRenderer and, if it exists, the
 * child object named Text. When Vuforia is off, both are left in place. Destroy takes effect at
 * the end of the frame.
 */
using UnityEngine;

namespace Vuforia
{
    // This class is used to hide the rendering of the Word Behaviours in the Vuforia Mode
    public class TurnOffWordBehaviour : MonoBehaviour
    {
        private void Awake()
        {
            if (QCARRuntimeUtilities.IsQCAREnabled())
            {
                //Remove bounding box:
                var mesh = GetComponent<MeshRenderer>();
                Destroy(mesh);

                //Remove text transform as well to save extra(needless) rendering:
                var text = this.transform.FindChild("Text");
                if (text != null) { Destroy(text.gameObject); }
            }
        }
    }
}
