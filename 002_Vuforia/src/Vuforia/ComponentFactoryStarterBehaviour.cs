/*
 * On Awake, collects the instance methods this class declares, non-public and public, and calls
 * each one marked with FactorySetter as a parameterless action. The only such method installs a
 * VuforiaBehaviourComponentFactory as the shared BehaviourComponentFactory instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System;
using System.Linq;

namespace Vuforia
{
    public class ComponentFactoryStarterBehaviour : MonoBehaviour
    {
        void Awake()
        {
            List<MethodInfo> methods = GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).ToList();
            methods.AddRange(
                GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly));
            foreach (var method in methods)
            {
                var attributes = method.GetCustomAttributes(true);
                foreach (var attribute in attributes)
                {
                    // CreateDelegate throws if the method is not void and parameterless, so every
                    // FactorySetter method here must have that shape.
                    if (attribute is FactorySetter)
                    {
                        // it's a Component Factory Setter, so build a callable factory
                        var action = Delegate.CreateDelegate(typeof(Action), this, method) as Action;
                        if (action != null)
                        {
                            action();
                        }
                    }
                }
            }
        }

        [FactorySetter]
        private void SetBehaviourComponentFactory()
        {
            Debug.Log("Setting BehaviourComponentFactory");
            BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
        }
    }
}
