// Stand-in for the Unity engine (UnityEngine): coroutines and their yield instructions (null,
// WaitForSeconds, WaitForEndOfFrame, a Coroutine, a nested IEnumerator), stepped by PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    // Resumes at the first coroutine step at least this many seconds of game time later. The due time
    // is kept per yield, so one instance can be yielded again and again.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    // Resumes at the end of the current frame (of the next one if yielded at a frame's end).
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal string m_methodName;
        internal bool m_finished;
        internal CoroutineRunner.WaitKind m_wait;
        internal int m_frame;             // frame of the yield (NextFrame) or frame whose end to wait for
        internal double m_dueTime;        // WaitForSeconds
        internal Coroutine m_waitingOn;   // WaitCoroutine
        internal Coroutine m_nestedChild; // made from a yielded IEnumerator
        internal List<Coroutine> m_waiters = new List<Coroutine>();
        internal int m_lastStep = -1;

        internal Coroutine()
        {
        }
    }

    internal static class CoroutineRunner
    {
        internal enum WaitKind { NextFrame, Seconds, EndOfFrame, WaitCoroutine }

        // Tolerance on WaitForSeconds so 30 frames of 1/30 s reach 1 s.
        private const double SecondsTolerance = 1e-4;

        private static readonly List<Coroutine> s_active = new List<Coroutine>();
        private static bool s_inEndOfFrame;
        private static int s_step;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { m_owner = owner, m_routine = routine, m_methodName = methodName };
            s_active.Add(c);
            Advance(c);
            return c;
        }

        // Runs c up to its next yield and records what it waits for.
        private static void Advance(Coroutine c)
        {
            while (!c.m_finished)
            {
                c.m_lastStep = s_step;
                bool more;
                try
                {
                    more = c.m_routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                    Stop(c);
                    return;
                }
                if (c.m_finished)
                {
                    return; // stopped while running (StopCoroutine on itself, Destroy, deactivation)
                }
                if (!more)
                {
                    Finish(c);
                    return;
                }
                if (SetWait(c, c.m_routine.Current))
                {
                    return;
                }
            }
        }

        // False when the wait is already over (a finished coroutine): the routine goes on at once.
        private static bool SetWait(Coroutine c, object yielded)
        {
            c.m_frame = Time.frameCount;
            c.m_waitingOn = null;
            if (yielded == null)
            {
                c.m_wait = WaitKind.NextFrame;
                return true;
            }
            WaitForSeconds seconds = yielded as WaitForSeconds;
            if (seconds != null)
            {
                c.m_wait = WaitKind.Seconds;
                c.m_dueTime = Time.s_time + seconds.m_Seconds;
                return true;
            }
            if (yielded is WaitForEndOfFrame)
            {
                c.m_wait = WaitKind.EndOfFrame;
                c.m_frame = s_inEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
                return true;
            }
            Coroutine other = yielded as Coroutine;
            IEnumerator nested = yielded as IEnumerator;
            if (other == null && nested != null)
            {
                other = new Coroutine { m_owner = c.m_owner, m_routine = nested };
                s_active.Add(other);
                c.m_nestedChild = other;
                Advance(other);
            }
            if (other != null)
            {
                if (other.m_finished)
                {
                    c.m_nestedChild = null;
                    return false;
                }
                c.m_wait = WaitKind.WaitCoroutine;
                c.m_waitingOn = other;
                other.m_waiters.Add(c);
                return true;
            }
            c.m_wait = WaitKind.NextFrame; // anything else: resume next frame
            return true;
        }

        // A finished coroutine resumes those waiting for it at once.
        private static void Finish(Coroutine c)
        {
            c.m_finished = true;
            List<Coroutine> waiters = c.m_waiters;
            c.m_waiters = new List<Coroutine>();
            foreach (Coroutine w in waiters)
            {
                if (!w.m_finished && ReferenceEquals(w.m_waitingOn, c))
                {
                    w.m_waitingOn = null;
                    w.m_nestedChild = null;
                    Advance(w);
                }
            }
        }

        // One coroutine step: the frame's (after Update) or the end-of-frame one.
        internal static void Step(bool endOfFrame)
        {
            s_step++;
            s_inEndOfFrame = endOfFrame;
            try
            {
                foreach (Coroutine c in s_active.ToArray())
                {
                    if (c.m_finished || c.m_lastStep == s_step)
                    {
                        continue;
                    }
                    bool ready;
                    if (endOfFrame)
                    {
                        ready = c.m_wait == WaitKind.EndOfFrame && Time.frameCount >= c.m_frame;
                    }
                    else
                    {
                        ready = (c.m_wait == WaitKind.NextFrame && Time.frameCount > c.m_frame)
                            || (c.m_wait == WaitKind.Seconds && Time.s_time >= c.m_dueTime - SecondsTolerance);
                    }
                    if (ready)
                    {
                        Advance(c);
                    }
                }
            }
            finally
            {
                s_inEndOfFrame = false;
            }
            s_active.RemoveAll(c => c.m_finished);
        }

        internal static void Stop(Coroutine c)
        {
            if (c == null || c.m_finished)
            {
                return;
            }
            c.m_finished = true;
            Stop(c.m_nestedChild);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_active.ToArray())
            {
                if (ReferenceEquals(c.m_owner, owner))
                {
                    Stop(c);
                }
            }
        }

        internal static void StopByName(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in s_active.ToArray())
            {
                if (ReferenceEquals(c.m_owner, owner) && c.m_methodName == methodName)
                {
                    Stop(c);
                }
            }
        }

        internal static void Clear()
        {
            foreach (Coroutine c in s_active)
            {
                c.m_finished = true;
            }
            s_active.Clear();
            s_inEndOfFrame = false;
        }
    }
}
