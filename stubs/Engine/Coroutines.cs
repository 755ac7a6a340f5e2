// Plain stand-in for the game engine: coroutines and the things they can wait for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    // Waits the given seconds of scaled time.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Waits until the end of the frame, after LateUpdate.
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // A running coroutine; yielding it waits until it has finished.
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            NextFrame,
            Seconds,
            EndOfFrame,
            Other
        }

        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Wait wait;
        internal int yieldFrame;
        internal double until;
        internal int endOfFrameCount;
        internal object waitingFor;

        internal Coroutine()
        {
        }
    }

    // A scene load in progress; yielding it waits until the load is done.
    public sealed class AsyncOperation : YieldInstruction
    {
        internal int framesLeft;

        public float progress { get; internal set; }

        public bool isDone { get; internal set; }

        internal AsyncOperation()
        {
        }
    }

    internal static class Coroutines
    {
        private static List<Coroutine> running = new List<Coroutine>();
        private static int endOfFrameCount;

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: the routine is null.");
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.routine = routine;
            c.methodName = methodName;
            c.stack.Push(routine);
            running.Add(c);
            Advance(c);
            return c;
        }

        public static Coroutine Start(MonoBehaviour owner, string methodName)
        {
            MethodInfo m = Engine.FindMethod(owner.GetType(), methodName, 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)m.Invoke(owner, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
            return Start(owner, routine, methodName);
        }

        public static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in running)
            {
                if (ReferenceEquals(c.owner, owner) && !c.done && match(c))
                {
                    c.done = true;
                }
            }
        }

        // Runs the coroutine up to its next yield and notes what it waits for.
        private static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.done = true;
                    return;
                }
                if (c.done)
                {
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        c.done = true;
                        ResumeWaiters(c);
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator)
                {
                    c.stack.Push((IEnumerator)current);
                    continue;
                }
                c.yieldFrame = Time.frameCount;
                c.waitingFor = null;
                if (current is WaitForSeconds)
                {
                    c.wait = Coroutine.Wait.Seconds;
                    c.until = Time.timeExact + ((WaitForSeconds)current).seconds;
                }
                else if (current is WaitForEndOfFrame)
                {
                    c.wait = Coroutine.Wait.EndOfFrame;
                    c.endOfFrameCount = endOfFrameCount;
                }
                else if (current is Coroutine || current is AsyncOperation)
                {
                    c.wait = Coroutine.Wait.Other;
                    c.waitingFor = current;
                }
                else
                {
                    c.wait = Coroutine.Wait.NextFrame;
                }
                return;
            }
        }

        // A coroutine that yielded another one goes on as soon as that one ends.
        private static void ResumeWaiters(Coroutine finished)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (!c.done && c.wait == Coroutine.Wait.Other && ReferenceEquals(c.waitingFor, finished))
                {
                    Advance(c);
                }
            }
        }

        private static bool Due(Coroutine c)
        {
            switch (c.wait)
            {
                case Coroutine.Wait.NextFrame:
                    return Time.frameCount > c.yieldFrame;
                case Coroutine.Wait.Seconds:
                    return Time.frameCount > c.yieldFrame && Time.timeExact >= c.until - 1e-6;
                case Coroutine.Wait.Other:
                    if (c.waitingFor is Coroutine)
                    {
                        return ((Coroutine)c.waitingFor).done;
                    }
                    return ((AsyncOperation)c.waitingFor).isDone;
                default:
                    return false;
            }
        }

        // After Update: coroutines waiting for the next frame, for time, or for something done.
        public static void ResumeFrame()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (!c.done && Object.IsNull(c.owner))
                {
                    c.done = true;
                }
                if (!c.done && c.wait != Coroutine.Wait.EndOfFrame && Due(c))
                {
                    Advance(c);
                }
            }
            running.RemoveAll(c => c.done);
        }

        // After LateUpdate: coroutines waiting for the end of the frame.
        public static void ResumeEndOfFrame()
        {
            endOfFrameCount++;
            foreach (Coroutine c in running.ToArray())
            {
                if (!c.done && Object.IsNull(c.owner))
                {
                    c.done = true;
                }
                if (!c.done && c.wait == Coroutine.Wait.EndOfFrame && c.endOfFrameCount < endOfFrameCount)
                {
                    Advance(c);
                }
            }
            running.RemoveAll(c => c.done);
        }

        public static void StopAllOf(MonoBehaviour owner)
        {
            Stop(owner, c => true);
        }

        public static void Reset()
        {
            foreach (Coroutine c in running)
            {
                c.done = true;
            }
            running = new List<Coroutine>();
            endOfFrameCount = 0;
        }
    }
}
