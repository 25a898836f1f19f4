// Stand-in for the engine's coroutine scheduler and yield instructions: a coroutine runs at once to its
// first yield, then resumes from the frame loop when what it waits for is done.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;

        public bool isDone
        {
            get { return m_Done; }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private enum WaitKind
        {
            NextFrame,
            Seconds,
            EndOfFrame,
            Routine,
            Www,
            Async
        }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        internal string m_MethodName;
        private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        private WaitKind m_Wait;
        private int m_WaitFrame;
        private float m_WaitUntil;
        private object m_WaitOn;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Root = routine;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }

        internal void Stop()
        {
            m_Done = true;
            m_Owner.m_Coroutines.Remove(this);
            Scene.Coroutines.Remove(this);
        }

        private bool OwnerAlive()
        {
            if (m_Owner.m_Destroyed)
            {
                return false;
            }
            return m_Owner.m_GameObject == null || (!m_Owner.m_GameObject.m_Destroyed && m_Owner.m_GameObject.activeInHierarchy);
        }

        // Whether the coroutine may resume now; endOfFrame tells which step of the frame asks.
        internal bool Ready(bool endOfFrame)
        {
            switch (m_Wait)
            {
                case WaitKind.EndOfFrame:
                    return endOfFrame;
                case WaitKind.NextFrame:
                    return !endOfFrame && Time.frameCount > m_WaitFrame;
                case WaitKind.Seconds:
                    return !endOfFrame && Time.time + Time.c_Epsilon >= m_WaitUntil;
                case WaitKind.Routine:
                    return !endOfFrame && ((Coroutine)m_WaitOn).m_Done;
                case WaitKind.Www:
                    return !endOfFrame && ((WWW)m_WaitOn).isDone;
                case WaitKind.Async:
                    return !endOfFrame && ((AsyncOperation)m_WaitOn).isDone;
            }
            return false;
        }

        // Resumes the innermost routine and runs until the next yield that waits.
        internal void Step()
        {
            if (m_Done)
            {
                return;
            }
            if (!OwnerAlive())
            {
                Stop();
                return;
            }
            while (m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Host.PrintException(e);
                    Stop();
                    return;
                }
                if (m_Done)
                {
                    return;
                }
                if (!more)
                {
                    m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    m_Stack.Push((IEnumerator)y);
                    continue;
                }
                SetWait(y);
                return;
            }
            Stop();
        }

        private void SetWait(object y)
        {
            m_WaitOn = y;
            if (y is WaitForSeconds)
            {
                m_Wait = WaitKind.Seconds;
                m_WaitUntil = Time.time + ((WaitForSeconds)y).m_Seconds;
            }
            else if (y is WaitForEndOfFrame)
            {
                m_Wait = WaitKind.EndOfFrame;
            }
            else if (y is Coroutine)
            {
                m_Wait = WaitKind.Routine;
            }
            else if (y is WWW)
            {
                m_Wait = WaitKind.Www;
            }
            else if (y is AsyncOperation)
            {
                m_Wait = WaitKind.Async;
            }
            else
            {
                m_Wait = WaitKind.NextFrame;
                m_WaitFrame = Time.frameCount;
            }
        }

        // Resumes every running coroutine that is ready (one pass; coroutines started now wait their turn).
        internal static void ResumeAll(bool endOfFrame)
        {
            foreach (Coroutine co in Scene.Coroutines.ToArray())
            {
                if (co.m_Done)
                {
                    continue;
                }
                if (!co.OwnerAlive())
                {
                    co.Stop();
                    continue;
                }
                if (co.Ready(endOfFrame))
                {
                    co.Step();
                }
            }
        }
    }
}
