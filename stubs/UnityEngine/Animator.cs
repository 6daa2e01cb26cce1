// Engine stand-in: UnityEngine.Animator, StateMachineBehaviour and AnimatorStateInfo (parameters and triggers kept).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {
        }
    }

    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
        internal readonly List<string> fired = new List<string>();
        internal readonly List<KeyValuePair<string, StateMachineBehaviour>> behaviours = new List<KeyValuePair<string, StateMachineBehaviour>>();

        /// <summary>
        /// In this stub a trigger is recorded and at once calls OnStateMachineEnter on the
        /// behaviours registered for it; in Unity a trigger only sets a parameter that transitions
        /// use during the animator's update.
        /// </summary>
        public void SetTrigger(string name)
        {
            fired.Add(name);
            foreach (var pair in behaviours.ToArray())
            {
                if (pair.Key == name)
                {
                    pair.Value.OnStateMachineEnter(this, 0);
                }
            }
        }

        public void SetInteger(string name, int value) => _parameters[name] = value;

        public int GetInteger(string name) => _parameters.TryGetValue(name, out var v) ? (int)v : 0;
    }

    public static partial class Host
    {
        public static void AddStateMachine(Animator animator, string trigger, StateMachineBehaviour behaviour) => animator.behaviours.Add(new KeyValuePair<string, StateMachineBehaviour>(trigger, behaviour));

        public static IReadOnlyList<string> FiredTriggers(Animator animator) => animator.fired;
    }
}
