/*
 * An empty concrete subclass of VideoBackgroundAbstractBehaviour; a Camera must be on the same
 * object.
 */
using UnityEngine;

namespace Vuforia
{
    [RequireComponent(typeof(Camera))]
    public class VideoBackgroundBehaviour : VideoBackgroundAbstractBehaviour
    {
    }
}
