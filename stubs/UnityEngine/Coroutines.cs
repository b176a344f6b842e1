// Stand-in for the engine's coroutine types: UnityEngine.YieldInstruction, Coroutine and
// WaitForSeconds. A coroutine runs until its first yield when started, then once a frame after
// Update (Engine.Step). Yields: null or any other value = next frame, WaitForSeconds = on the Time
// clock, a nested IEnumerator runs to its end first, a Coroutine is waited for, a WWW until done.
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
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        int resumeFrame;
        double resumeTime;
        object waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal void Advance()
        {
            while (!done)
            {
                Coroutine inner = waitFor as Coroutine;
                if (inner != null && !inner.done)
                    return;
                WWW www = waitFor as WWW;
                if (www != null && !www.isDone)
                    return;
                waitFor = null;
                if (Time.frameCount < resumeFrame || Time.now + 1E-06 < resumeTime)
                    return;
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (done)
                    return;
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                        done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    stack.Push((IEnumerator)y);
                    continue;
                }
                resumeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds)
                {
                    resumeTime = Time.now + ((WaitForSeconds)y).seconds;
                    return;
                }
                if (y is Coroutine || y is WWW)
                {
                    waitFor = y;
                    if (y is Coroutine)
                        resumeFrame = 0;
                    continue;
                }
                return;
            }
        }
    }
}
