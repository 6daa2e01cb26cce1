// Engine stand-in: UnityEngine.GameObject (components, activation, tags).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        internal bool asset;
        private bool _activeSelf = true;

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            if (!asset)
            {
                Host.objects.Add(this);
            }
            AddComponent(typeof(Transform));
        }

        public Transform transform => (Transform)components[0];

        /// <summary>
        /// Any string is accepted here, while Unity rejects a tag that is not defined in the
        /// project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => _activeSelf && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Woken, active in the hierarchy and not destroyed: its components take part in the frame.
        /// </summary>
        internal bool IsLive => !destroyed && activeInHierarchy;

        /// <summary>
        /// Compares strings only, so a tag that is not defined gives false here, where Unity
        /// reports an error.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (value == _activeSelf)
            {
                return;
            }
            bool was = activeInHierarchy;
            _activeSelf = value;
            Host.ActiveChanged(this, was);
        }

        #region COMPONENTS

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var needed in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (needed != null && GetComponent(needed) == null)
                    {
                        AddComponent(needed);
                    }
                }
            }
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            if (typeof(Transform).IsAssignableFrom(type) && components.Count > 0)
            {
                ((Transform)component).Replace(transform);
                components[0] = component;
            }
            else
            {
                components.Add(component);
            }
            if (!asset)
            {
                Host.components.Add(component);
            }
            if (activeInHierarchy)
            {
                Host.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);

        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Tree(this, includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        /// <summary>
        /// Unlike Unity, which by default skips inactive objects, this walk also returns a match
        /// found on an inactive object.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default(T);
        }

        internal static IEnumerable<GameObject> Tree(GameObject root, bool includeInactive)
        {
            if (!includeInactive && !root.activeInHierarchy)
            {
                yield break;
            }
            yield return root;
            foreach (var child in root.transform.children.ToList())
            {
                foreach (var g in Tree(child.gameObject, includeInactive))
                {
                    yield return g;
                }
            }
        }

        #endregion

        #region MESSAGES

        /// <summary>
        /// Calls the message (private too, with or without its parameter) on every live component that woke.
        /// </summary>
        internal void SendMessageToAll(string method, object arg)
        {
            foreach (var c in components.ToList())
            {
                if (c.awake && !c.destroyed)
                {
                    Host.Send(c, method, arg);
                }
            }
        }

        #endregion
    }
}
