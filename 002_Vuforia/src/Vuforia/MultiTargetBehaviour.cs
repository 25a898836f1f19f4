/*
 * An empty concrete subclass of MultiTargetAbstractBehaviour that adds no behaviour.
 */
using UnityEngine;

namespace Vuforia
{
	public class MultiTargetBehaviour : MultiTargetAbstractBehaviour
	{
	}
}
