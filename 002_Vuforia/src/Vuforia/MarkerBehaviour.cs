/*
 * An empty concrete subclass of MarkerAbstractBehaviour that adds no behaviour.
 */
using UnityEngine;

namespace Vuforia
{
	public class MarkerBehaviour : MarkerAbstractBehaviour
	{

	}
}
