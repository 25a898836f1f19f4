/*
 * An empty concrete subclass of PropAbstractBehaviour that adds no behaviour.
 */
using UnityEngine;

namespace Vuforia
{
	public class PropBehaviour : PropAbstractBehaviour
	{
	}
}
