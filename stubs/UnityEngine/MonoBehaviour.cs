// Engine stand-in: UnityEngine.MonoBehaviour (messages by name, coroutines, Invoke).
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        #region COROUTINES

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy || destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            Host.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Method(GetType(), methodName).Item2.Invoke(this, null));

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.done = true;
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Host.coroutines.Where(c => c.owner == this && c.routine == routine))
            {
                c.done = true;
            }
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Host.coroutines.Where(c => c.owner == this))
            {
                c.done = true;
            }
        }

        #endregion

        #region INVOKE

        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Timer { owner = this, method = methodName, at = Time.time + time, repeat = -1f });

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.invokes.Add(new Host.Timer { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate });

        public void CancelInvoke() => Host.invokes.RemoveAll(t => t.owner == this);

        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(t => t.owner == this && t.method == methodName);

        public bool IsInvoking() => Host.invokes.Any(t => t.owner == this);

        public bool IsInvoking(string methodName) => Host.invokes.Any(t => t.owner == this && t.method == methodName);

        #endregion
    }
}
