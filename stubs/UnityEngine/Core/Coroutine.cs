// Stand-in for the engine's coroutine scheduler and yield instructions: a coroutine runs at once to its
// first yield, then resumes from the frame loop when what it waits for is done.
using System;
using System.Collections;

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
    }

    public sealed class Coroutine : YieldInstruction
    {
        private enum WaitKind
        {
            NextFrame,
            Seconds,
            EndOfFrame,
            Www
        }

        internal readonly MonoBehaviour m_Owner;
        private readonly IEnumerator m_Routine;
        private WaitKind m_Wait;
        private int m_WaitFrame;
        private float m_WaitUntil;
        private object m_WaitOn;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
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
                case WaitKind.Www:
                    return !endOfFrame && ((WWW)m_WaitOn).isDone;
            }
            return false;
        }

        // Resumes the routine and runs it until its next yield.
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
            bool more;
            try
            {
                more = m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Host.PrintException(e);
                Stop();
                return;
            }
            if (!more)
            {
                Stop();
            }
            else if (!m_Done)
            {
                SetWait(m_Routine.Current);
            }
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
            else if (y is WWW)
            {
                m_Wait = WaitKind.Www;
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
