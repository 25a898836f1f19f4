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

        // Calls the named method if the behaviour has one.
        internal static void Send(Behaviour target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m != null)
            {
                Invoke(m, target, args);
            }
        }

        // Calls the named method (Invoke's target), printing when it is missing.
        internal static void Call(Behaviour target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, 0);
            if (m == null)
            {
                Host.Print("Method " + name + " not found in " + target.GetType().Name);
                return;
            }
            Invoke(m, target, new object[0]);
        }

        private static void Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Host.PrintException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Host.PrintException(e);
            }
        }
    }
}
