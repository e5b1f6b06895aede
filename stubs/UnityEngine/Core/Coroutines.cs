// Stands in for the engine's coroutine machinery: Coroutine, YieldInstruction, WaitForSeconds,
// WaitForEndOfFrame, and the scheduler that resumes coroutines in the Runner's frames.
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

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_Name;                  // the method name when started by name
        internal IEnumerator m_Routine;          // the enumerator it was started with
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;                  // what the coroutine last yielded
        internal float m_ResumeAt;               // for WaitForSeconds, in Time.time
        internal int m_YieldFrame;
        internal bool m_YieldBeforeEndOfFrame;
        internal bool m_Done;
        internal bool m_Running;

        internal Coroutine() { }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> s_All = new List<Coroutine>();

        // Runs the routine up to its first yield; the engine refuses this on an inactive object.
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            // A null routine gives null here. Unity's StartCoroutine(IEnumerator) throws a
            // NullReferenceException instead.
            if (routine == null)
                return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { m_Owner = owner, m_Name = name, m_Routine = routine };
            co.m_Stack.Push(routine);
            s_All.Add(co);
            Step(co);
            return co;
        }

        internal static void Stop(Predicate<Coroutine> which)
        {
            foreach (Coroutine co in s_All)
                if (!co.m_Done && which(co))
                    co.m_Done = true;
        }

        static void Step(Coroutine co)
        {
            if (co.m_Running || co.m_Done)
                return;
            co.m_Running = true;
            try
            {
                while (true)
                {
                    IEnumerator top = co.m_Stack.Peek();
                    bool moved;
                    try
                    {
                        moved = top.MoveNext();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        co.m_Done = true;
                        return;
                    }
                    if (co.m_Done)
                        return;
                    if (!moved)
                    {
                        co.m_Stack.Pop();
                        if (co.m_Stack.Count > 0)
                            continue;
                        co.m_Done = true;
                        co.m_Running = false;
                        foreach (Coroutine w in s_All.ToArray())
                            if (w.m_Wait == co)
                                Step(w);
                        return;
                    }
                    object y = top.Current;
                    if (y is IEnumerator)
                    {
                        co.m_Stack.Push((IEnumerator)y);
                        continue;
                    }
                    co.m_Wait = y;
                    co.m_YieldFrame = Runner.s_FrameCount;
                    co.m_YieldBeforeEndOfFrame = Runner.s_InFrame && !Runner.s_EndOfFrame;
                    if (y is WaitForSeconds)
                        co.m_ResumeAt = Time.time + ((WaitForSeconds)y).m_Seconds;
                    return;
                }
            }
            finally
            {
                co.m_Running = false;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object y = co.m_Wait;
            if (y is WaitForEndOfFrame)
                return endOfFrame && (co.m_YieldFrame < Runner.s_FrameCount || co.m_YieldBeforeEndOfFrame);
            if (endOfFrame)
                return false;
            if (y is Coroutine)
                return ((Coroutine)y).m_Done;
            if (y is AsyncOperation)
                return ((AsyncOperation)y).isDone;
            if (co.m_YieldFrame >= Runner.s_FrameCount)
                return false;
            if (y is WaitForSeconds)
                return Time.time >= co.m_ResumeAt;
            return true;
        }

        // Resumes the coroutines whose wait is over (endOfFrame: those waiting for WaitForEndOfFrame).
        internal static void Resume(bool endOfFrame)
        {
            foreach (Coroutine co in s_All.ToArray())
                if (!co.m_Done && !co.m_Running && Ready(co, endOfFrame))
                    Step(co);
        }

        internal static void Compact()
        {
            s_All.RemoveAll(co => co.m_Done);
        }

        internal static void Clear()
        {
            Stop(co => true);
            s_All.Clear();
        }
    }
}
