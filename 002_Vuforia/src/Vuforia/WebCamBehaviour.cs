/*
 * An empty concrete subclass of WebCamAbstractBehaviour that adds no behaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class WebCamBehaviour : WebCamAbstractBehaviour
    {
        
    } 
}
