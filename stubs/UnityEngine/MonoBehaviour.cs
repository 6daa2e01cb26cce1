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

        public void StopAllCoroutines()
        {
            foreach (var c in Host.coroutines.Where(c => c.owner == this))
            {
                c.done = true;
            }
        }

        #endregion

        #region INVOKE

        /// <summary>
        /// If no method has this name, it is silently skipped when due, where Unity logs an error.
        /// </summary>
        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Timer { owner = this, method = methodName, at = Time.time + time });

        #endregion
    }
}
