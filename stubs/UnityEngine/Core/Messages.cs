// Part of the engine stand-in: finds a script's message methods (Awake, Update, OnGUI, ...) by name, public
// or not, caches them per type, and calls them, printing an exception the way the engine's console does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            lock (s_Cache)
            {
                MethodInfo found;
                if (s_Cache.TryGetValue(key, out found))
                {
                    return found;
                }
                found = null;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == argCount)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                s_Cache[key] = found;
                return found;
            }
        }

        // Calls the named method if the behaviour has one; true if it was found.
        internal static bool Send(Behaviour target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null && args.Length == 1)
            {
                m = Find(target.GetType(), name, 0);
                args = new object[0];
            }
            if (m == null)
            {
                return false;
            }
            Invoke(m, target, args);
            return true;
        }

        // Calls the named method and gives back its result (null when missing or when it threw).
        internal static object Call(Behaviour target, string name, object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null)
            {
                Host.Print("Method " + name + " not found in " + target.GetType().Name);
                return null;
            }
            return Invoke(m, target, args);
        }

        private static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                object result = m.Invoke(target, args);
                if (result is System.Collections.IEnumerator && target is MonoBehaviour && m.Name != "StartCoroutine"
                    && IsLifecycle(m.Name))
                {
                    ((MonoBehaviour)target).StartCoroutine((System.Collections.IEnumerator)result);
                }
                return result;
            }
            catch (TargetInvocationException e)
            {
                Host.PrintException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Host.PrintException(e);
            }
            return null;
        }

        // The engine runs a message that is written as a coroutine (IEnumerator Start) as a coroutine.
        private static bool IsLifecycle(string name)
        {
            return name == "Start" || name == "Awake" || name == "OnLevelWasLoaded";
        }
    }
}
