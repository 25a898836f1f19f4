/*
 * An empty concrete subclass of WordAbstractBehaviour that adds no behaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class WordBehaviour : WordAbstractBehaviour
    {
    }
}
