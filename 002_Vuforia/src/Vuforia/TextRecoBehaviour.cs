/*
 * An empty concrete subclass of TextRecoAbstractBehaviour that adds no behaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class TextRecoBehaviour : TextRecoAbstractBehaviour
    {
        
    } 
}
