/*
 * On Awake, when Vuforia is enabled, destroys the object's MeshRenderer and MeshFilter so the mesh
 * is neither drawn nor held in memory. When Vuforia is off, both stay and the mesh remains
 * visible.
 */
using UnityEngine;

namespace Vuforia
{
    // This class is used to hide the game object in the Vuforia Mode
    // so that it doesn't interfere with the AR Mode
    public class TurnOffBehaviour : TurnOffAbstractBehaviour
    {
        private void Awake()
        {
            if (QCARRuntimeUtilities.IsQCAREnabled())
            {
                // Remove bounding box:
                var mesh = GetComponent<MeshRenderer>();
                Destroy(mesh);

                // Remove mesh filter as well to save memory:
                var filter = GetComponent<MeshFilter>();
                Destroy(filter);
            }
        }
    }
}
