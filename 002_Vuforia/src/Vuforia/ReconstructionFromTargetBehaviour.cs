/*
 * An empty concrete subclass of ReconstructionFromTargetAbstractBehaviour that adds no behaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class ReconstructionFromTargetBehaviour : ReconstructionFromTargetAbstractBehaviour
    {
    }
}
