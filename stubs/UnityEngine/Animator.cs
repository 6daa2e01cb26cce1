// Engine stand-in: UnityEngine.Animator, StateMachineBehaviour and AnimatorStateInfo (parameters and triggers kept).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {
        }

        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash)
        {
        }
    }

    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
        private readonly HashSet<string> _triggers = new HashSet<string>();
        internal readonly List<string> fired = new List<string>();
        internal readonly List<KeyValuePair<string, StateMachineBehaviour>> behaviours = new List<KeyValuePair<string, StateMachineBehaviour>>();

        public void SetTrigger(string name)
        {
            _triggers.Add(name);
            fired.Add(name);
            foreach (var pair in behaviours.ToArray())
            {
                if (pair.Key == name)
                {
                    pair.Value.OnStateMachineEnter(this, 0);
                }
            }
        }

        public void ResetTrigger(string name) => _triggers.Remove(name);

        public void SetInteger(string name, int value) => _parameters[name] = value;

        public int GetInteger(string name) => _parameters.TryGetValue(name, out var v) ? (int)v : 0;

        public void SetBool(string name, bool value) => _parameters[name] = value;

        public bool GetBool(string name) => _parameters.TryGetValue(name, out var v) && (bool)v;

        public void SetFloat(string name, float value) => _parameters[name] = value;

        public float GetFloat(string name) => _parameters.TryGetValue(name, out var v) ? (float)v : 0f;

        /// <summary>
        /// The state last played by name (no clips run here).
        /// </summary>
        internal string state;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            state = stateName;
        }
    }

    public static partial class Host
    {
        public static void AddStateMachine(Animator animator, string trigger, StateMachineBehaviour behaviour) => animator.behaviours.Add(new KeyValuePair<string, StateMachineBehaviour>(trigger, behaviour));

        public static IReadOnlyList<string> FiredTriggers(Animator animator) => animator.fired;
    }
}
