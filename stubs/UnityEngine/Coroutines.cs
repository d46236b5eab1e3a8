// Stand-in for Unity's coroutines: Coroutine, WaitForSeconds (engine: not rebuilt).
// A coroutine runs at once up to its first yield, then resumes after the Updates of a later frame:
// null waits one frame, WaitForSeconds waits scaled time counted from the yield, an IEnumerator or
// Coroutine waits until that one ends; anything else waits one frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        int frame;
        double until;
        Coroutine waitingOn;
        List<Coroutine> waiters;

        Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            EngineHost.coroutines.Add(c);
            c.Step();
            return c;
        }

        void Step()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (done) return;
            if (!more)
            {
                done = true;
                if (waiters != null)
                    foreach (var w in waiters) if (!w.done) { w.waitingOn = null; w.Step(); }
                return;
            }
            frame = EngineHost.ticking ? Time.frameCount : Time.frameCount - 1;
            until = 0;
            object y = routine.Current;
            if (y is WaitForSeconds wait) until = Time.now + wait.seconds;
            else if (y is IEnumerator inner) WaitFor(Start(owner, inner));
            else if (y is Coroutine other) WaitFor(other);
        }

        void WaitFor(Coroutine inner)
        {
            if (inner.done) return;
            waitingOn = inner;
            (inner.waiters ??= new List<Coroutine>()).Add(this);
        }

        // After the Updates of each frame: resume those whose wait is over.
        internal static void ResumeAll()
        {
            var list = EngineHost.coroutines;
            foreach (var c in list.ToArray())
                if (!c.done && c.waitingOn == null && Time.frameCount > c.frame && Time.now + 1e-6 >= c.until) c.Step();
            list.RemoveAll(c => c.done);
        }

        internal static void StopAll(Component owner)
        {
            foreach (var c in EngineHost.coroutines) if (c.owner == owner) c.done = true;
        }
    }
}
