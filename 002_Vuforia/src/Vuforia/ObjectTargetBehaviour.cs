/*
 * An empty concrete subclass of ObjectTargetAbstractBehaviour that adds no behaviour.
 */
using UnityEngine;

namespace Vuforia
{
	public class ObjectTargetBehaviour : ObjectTargetAbstractBehaviour
	{

	}
}
