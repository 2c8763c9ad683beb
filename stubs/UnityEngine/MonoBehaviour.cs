// Stand-in for the Unity engine: MonoBehaviour (coroutines, InvokeRepeating) and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The base of scripts; the engine calls their lifecycle methods by reflection.</summary>
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (go == null || !go.activeInHierarchy || go.isAsset)
            {
                // This writes to standard error rather than through Debug, so the message does not
                // reach Engine.Out, where this stub's Debug.LogError would have sent it.
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            Engine.Coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this)
            {
                routine.done = true;
            }
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // Unity throws when repeatRate is not above a tiny positive threshold; this stub
            // accepts any rate, including zero or negative ones.
            Engine.Invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.timeAsDouble + time, rate = repeatRate });
        }
    }

    /// <summary>Base of what a coroutine may yield.</summary>
    public class YieldInstruction
    {
    }

    /// <summary>Resumes a coroutine after the given scaled time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>A running coroutine: a stack of enumerators stepped once a frame.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal double resumeAt;
        internal Coroutine waitFor;
        internal int steppedFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready
        {
            get
            {
                return !done && steppedFrame != Time.frameCount && (waitFor == null || waitFor.done)
                    && Time.timeAsDouble >= resumeAt - 1e-6;
            }
        }

        internal void Step()
        {
            steppedFrame = Time.frameCount;
            waitFor = null;
            while (!done)
            {
                if (stack.Count == 0 || !Object.Alive(owner))
                {
                    done = true;
                    return;
                }
                IEnumerator e = stack.Peek();
                bool more;
                try
                {
                    more = e.MoveNext();
                }
                catch (Exception ex)
                {
                    done = true;
                    Debug.LogException(ex);
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object y = e.Current;
                if (y is IEnumerator)
                {
                    stack.Push((IEnumerator)y);
                    continue;
                }
                if (y is WaitForSeconds)
                {
                    resumeAt = Time.timeAsDouble + ((WaitForSeconds)y).seconds;
                }
                else if (y is Coroutine)
                {
                    waitFor = (Coroutine)y;
                }
                return;
            }
        }
    }
}
