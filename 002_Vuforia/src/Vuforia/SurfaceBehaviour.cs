/*
 * An empty concrete subclass of SurfaceAbstractBehaviour that adds no behaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class SurfaceBehaviour : SurfaceAbstractBehaviour
    {
        
    } 
}
