// Stand-in for the engine's MonoBehaviour: coroutines, Invoke by method name and print. Lifecycle messages
// (Awake, Start, Update, OnGUI, ...) are found by name through Messages and called by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NoCopy] internal bool m_Awoken;
        [NoCopy] internal bool m_Started;
        [NoCopy] internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        [NoCopy] internal readonly List<Scene.InvokeEntry> m_Invokes = new List<Scene.InvokeEntry>();

        public bool useGUILayout { get; set; } = true;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            Coroutine co = new Coroutine(this, routine, null);
            m_Coroutines.Add(co);
            Scene.Coroutines.Add(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            object result = Messages.Call(this, methodName, value == null ? new object[0] : new object[] { value });
            IEnumerator routine = result as IEnumerator;
            if (routine == null)
            {
                return null;
            }
            Coroutine co = StartCoroutine(routine);
            if (co != null)
            {
                co.m_MethodName = methodName;
            }
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in m_Coroutines.ToArray())
            {
                if (co.m_MethodName == methodName)
                {
                    co.Stop();
                }
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in m_Coroutines.ToArray())
            {
                if (co.m_Root == routine)
                {
                    co.Stop();
                }
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in m_Coroutines.ToArray())
            {
                co.Stop();
            }
        }

        public void Invoke(string methodName, float time)
        {
            m_Invokes.Add(new Scene.InvokeEntry(methodName, Time.time + time, -1f));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            m_Invokes.Add(new Scene.InvokeEntry(methodName, Time.time + time, repeatRate));
        }

        public void CancelInvoke()
        {
            m_Invokes.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            m_Invokes.RemoveAll(e => e.MethodName == methodName);
        }

        public bool IsInvoking()
        {
            return m_Invokes.Count > 0;
        }

        public bool IsInvoking(string methodName)
        {
            return m_Invokes.Exists(e => e.MethodName == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
