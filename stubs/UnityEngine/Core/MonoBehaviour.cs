// Stand-in for the engine's MonoBehaviour: coroutines, Invoke by method name and print. Lifecycle messages
// (Awake, Start, Update, OnGUI, ...) are found by name through Messages and called by the frame loop.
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

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            m_Coroutines.Add(co);
            Scene.Coroutines.Add(co);
            co.Step();
            return co;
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
            m_Invokes.Add(new Scene.InvokeEntry(methodName, Time.time + time));
        }

        public void CancelInvoke()
        {
            m_Invokes.Clear();
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
