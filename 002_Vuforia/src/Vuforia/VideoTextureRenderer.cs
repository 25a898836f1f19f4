/*
 * An empty concrete subclass of VideoTextureRendererAbstractBehaviour that adds no behaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class VideoTextureRenderer : VideoTextureRendererAbstractBehaviour
    {
    }
}
