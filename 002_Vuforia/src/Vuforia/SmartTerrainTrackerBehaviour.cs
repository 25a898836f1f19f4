/*
 * An empty concrete subclass of SmartTerrainTrackerAbstractBehaviour that adds no behaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class SmartTerrainTrackerBehaviour : SmartTerrainTrackerAbstractBehaviour
    {
    }
}
