// Plain stand-in for the Unity engine's coroutine scheduler and yield instructions (YieldInstruction,
// WaitForSeconds, WaitForSecondsRealtime, WaitForEndOfFrame, Coroutine, AsyncOperation), written for this project.
// Instructions are stateless: timing starts when one is yielded, so a cached instruction can be yielded again.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>Waits this many seconds of scaled game time (stalls while Time.timeScale is 0).</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Waits this many seconds of (virtual) real time.</summary>
    public class WaitForSecondsRealtime : YieldInstruction
    {
        /// <summary>
        /// Unlike Unity, where WaitForSecondsRealtime derives from CustomYieldInstruction and
        /// exposes its waitTime, here it is a plain YieldInstruction holding the seconds, which the
        /// scheduler adds to its own real-time clock at the moment the instruction is yielded.
        /// </summary>
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    /// <summary>Resumes after every Update and LateUpdate of the frame.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>A running coroutine; yield it to wait until it completes.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { NextFrame, ScaledTime, RealTime, EndOfFrame, Routine, Operation }

        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal Wait wait;
        internal double until;
        internal int yieldFrame;
        internal int endOfFrameStamp;
        internal Coroutine waitingOn;
        internal bool nestedIn;
        internal AsyncOperation operation;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();

        internal Coroutine() { }
    }

    /// <summary>An engine operation (scene load, asset unload) that completes on a later frame.</summary>
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Unity's AsyncOperation also offers progress, priority and a completed event; here there
        /// is only this done flag, and a coroutine that yields the operation resumes on an Update
        /// phase once the flag is set.
        /// </summary>
        internal bool done;

        public bool isDone { get { return done; } }

        /// <summary>Stored only; activation is never held back.</summary>
        public bool allowSceneActivation { get; set; } = true;
    }

    static class Coroutines
    {
        internal static readonly List<Coroutine> all = new List<Coroutine>();
        static int endOfFramePhase;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            owner.coroutines.Add(c);
            all.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(Coroutine c)
        {
            if (c.done) return;
            Finish(c, false);
            if (c.waitingOn != null && c.waitingOn.nestedIn) Stop(c.waitingOn);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in owner.coroutines.ToArray()) Stop(c);
        }

        static void Finish(Coroutine c, bool resumeWaiters)
        {
            c.done = true;
            c.owner.coroutines.Remove(c);
            if (!resumeWaiters) return;
            foreach (Coroutine w in c.waiters.ToArray())
            {
                if (!w.done && w.waitingOn == c)
                {
                    w.waitingOn = null;
                    Advance(w);
                }
            }
            c.waiters.Clear();
        }

        /// <summary>Runs the routine to its next yield and records what it waits for.</summary>
        static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (c.done) return;
            if (!more)
            {
                Finish(c, true);
                return;
            }
            object current = c.routine.Current;
            c.yieldFrame = Engine.frameCount;
            c.wait = Coroutine.Wait.NextFrame;
            switch (current)
            {
                case WaitForSeconds w:
                    c.wait = Coroutine.Wait.ScaledTime;
                    c.until = Time.gameTime + w.seconds;
                    break;
                case WaitForSecondsRealtime w:
                    c.wait = Coroutine.Wait.RealTime;
                    c.until = Time.realTime + w.seconds;
                    break;
                case WaitForEndOfFrame _:
                    c.wait = Coroutine.Wait.EndOfFrame;
                    c.endOfFrameStamp = endOfFramePhase;
                    break;
                case Coroutine other:
                    if (!other.done)
                    {
                        c.wait = Coroutine.Wait.Routine;
                        c.waitingOn = other;
                        other.waiters.Add(c);
                    }
                    break;
                case AsyncOperation op:
                    c.wait = Coroutine.Wait.Operation;
                    c.operation = op;
                    break;
                case IEnumerator nested:
                    Coroutine child = new Coroutine { owner = c.owner, routine = nested, nestedIn = true };
                    c.owner.coroutines.Add(child);
                    all.Add(child);
                    c.wait = Coroutine.Wait.Routine;
                    c.waitingOn = child;
                    Advance(child);
                    if (child.done)
                    {
                        c.wait = Coroutine.Wait.NextFrame;
                        c.waitingOn = null;
                    }
                    else
                    {
                        child.waiters.Add(c);
                    }
                    break;
            }
        }

        /// <summary>Resumes what waits for the next frame, a time or an operation (after Update).</summary>
        internal static void RunUpdatePhase()
        {
            int frame = Engine.frameCount;
            foreach (Coroutine c in all.ToArray())
            {
                if (c.done || c.yieldFrame >= frame) continue;
                bool ready;
                switch (c.wait)
                {
                    case Coroutine.Wait.NextFrame: ready = true; break;
                    case Coroutine.Wait.ScaledTime: ready = Time.gameTime >= c.until - 1e-6; break;
                    case Coroutine.Wait.RealTime: ready = Time.realTime >= c.until - 1e-6; break;
                    case Coroutine.Wait.Operation: ready = c.operation == null || c.operation.isDone; break;
                    default: ready = false; break;
                }
                if (ready) Advance(c);
            }
        }

        /// <summary>Resumes what yielded WaitForEndOfFrame before this phase began.</summary>
        internal static void RunEndOfFramePhase()
        {
            int stamp = endOfFramePhase++;
            foreach (Coroutine c in all.ToArray())
            {
                if (!c.done && c.wait == Coroutine.Wait.EndOfFrame && c.endOfFrameStamp <= stamp) Advance(c);
            }
        }

        internal static void Compact() { all.RemoveAll(c => c.done); }

        internal static void Clear()
        {
            foreach (Coroutine c in all) c.done = true;
            all.Clear();
            endOfFramePhase = 0;
        }
    }
}
