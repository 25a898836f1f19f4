/*
 * Adds nothing to KeepAliveAbstractBehaviour; a QCARBehaviour must be on the same object.
 */
using UnityEngine;

namespace Vuforia
{
    [RequireComponent(typeof(QCARBehaviour))]
    public class KeepAliveBehaviour : KeepAliveAbstractBehaviour
    {

    }
}
