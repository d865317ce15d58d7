// Stand-in for the Unity engine's coroutine types: Coroutine, WaitForSeconds and their base. A
// coroutine resumes once a frame; what it yields says when: null the next frame, WaitForSeconds once
// that much scaled time has passed, a Coroutine (or an IEnumerator, started as one) once it ends.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float a_seconds)
        {
            m_seconds = a_seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        private readonly IEnumerator m_routine;
        private object m_wait;
        private double m_resumeTime;
        private int m_frame;
        internal bool m_done;

        internal Coroutine(MonoBehaviour a_owner, IEnumerator a_routine)
        {
            m_owner = a_owner;
            m_routine = a_routine;
        }

        internal bool IsWaitingOn(Coroutine a_coroutine)
        {
            return ReferenceEquals(m_wait, a_coroutine);
        }

        /// <summary>
        /// Resumable in this frame's pass: not already run this frame, and what it waits on (another
        /// coroutine, a time, a scene load or unload) is over.
        /// </summary>
        internal bool IsReady()
        {
            if (m_done || m_frame == Time.s_frameCount)
            {
                return false;
            }
            Coroutine inner = m_wait as Coroutine;
            if (inner != null)
            {
                return inner.m_done;
            }
            AsyncOperation operation = m_wait as AsyncOperation;
            if (operation != null)
            {
                return operation.isDone;
            }
            return !(m_wait is WaitForSeconds) || Time.s_time >= m_resumeTime;
        }

        internal void Step()
        {
            m_frame = Time.s_frameCount;
            while (!m_done)
            {
                bool running;
                try
                {
                    running = m_routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    running = false;
                }
                if (!running)
                {
                    Host.Finish(this);
                    return;
                }
                object current = m_routine.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    current = m_owner.StartCoroutine(nested);
                }
                Coroutine inner = current as Coroutine;
                if (inner != null && inner.m_done)
                {
                    continue;
                }
                m_wait = current;
                WaitForSeconds wait = current as WaitForSeconds;
                if (wait != null)
                {
                    m_resumeTime = Time.s_time + wait.m_seconds - 1e-9;
                }
                return;
            }
        }
    }
}
