/*
 * On Start, when Vuforia is enabled, replaces every material slot of the object's renderer with
 * maskMaterial and keeps the number of slots. A single slot is set directly; for several slots, a
 * new array is filled with the same material.
 */
using UnityEngine;

namespace Vuforia
{
    public class MaskOutBehaviour : MaskOutAbstractBehaviour
    {
        void Start()
        {
            if (QCARRuntimeUtilities.IsQCAREnabled())
            {
                var renderer = GetComponent<Renderer>();
                int numMaterials = renderer.materials.Length;
                if (numMaterials == 1)
                {
                    renderer.sharedMaterial = maskMaterial;
                }
                else
                {
                    var tempMaterials = new Material[numMaterials];
                    for (int i = 0; i < numMaterials; ++i)
                        tempMaterials[i] = maskMaterial;

                    renderer.sharedMaterials = tempMaterials;
                }
            }
        }
    }
}
