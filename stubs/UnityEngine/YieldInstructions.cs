// Engine stand-in: Unity's coroutine and yield instruction types.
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

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
    }

    /// <summary>
    /// A running coroutine: a stack of enumerators (nested ones run inside) and what it waits for.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal bool done;
        private object _waiting;
        private float _resumeAt;
        private int _frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            _stack.Push(routine);
        }

        /// <summary>
        /// Whether the coroutine may go on in this phase of the frame (end: end of frame, fixedStep: after a physics step).
        /// </summary>
        internal bool Ready(bool end, bool fixedStep)
        {
            switch (_waiting)
            {
                case WaitForSeconds _:
                    return !end && !fixedStep && Time.frameCount > _frame && Time.time >= _resumeAt;
                case Coroutine c:
                    return !end && !fixedStep && c.done;
                case AsyncOperation a:
                    return !end && !fixedStep && a.isDone;
                default:
                    return !end && !fixedStep && Time.frameCount > _frame;
            }
        }

        internal void Step()
        {
            while (!done)
            {
                var top = _stack.Peek();
                if (!top.MoveNext())
                {
                    _stack.Pop();
                    done = _stack.Count == 0;
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                _waiting = current;
                _frame = Time.frameCount;
                if (current is WaitForSeconds w)
                {
                    _resumeAt = Time.time + w.seconds;
                }
                return;
            }
        }
    }
}
