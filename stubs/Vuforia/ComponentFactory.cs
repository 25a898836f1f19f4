// Stand-in for the AR SDK's behaviour component factory: the shared factory adds the app's concrete
// behaviours to the objects the SDK makes (the image target behaviour of a data set's new target).
// Until the app installs its factory, the plain one adds nothing.
using System;
using UnityEngine;

namespace Vuforia
{
    [AttributeUsage(AttributeTargets.Method)]
    public class FactorySetter : Attribute
    {
    }

    public class BehaviourComponentFactory
    {
        private static BehaviourComponentFactory sInstance = new BehaviourComponentFactory();

        public static BehaviourComponentFactory Instance
        {
            get { return sInstance; }
            set { sInstance = value; }
        }

        public virtual ImageTargetAbstractBehaviour AddImageTargetBehaviour(GameObject gameObject)
        {
            return null;
        }
    }

    public class VuforiaBehaviourComponentFactory : BehaviourComponentFactory
    {
        public override ImageTargetAbstractBehaviour AddImageTargetBehaviour(GameObject gameObject)
        {
            return gameObject.AddComponent<ImageTargetBehaviour>();
        }
    }
}
