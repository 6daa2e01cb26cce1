// Engine stand-in: UnityEngine.Object (name, null-on-destroy, Instantiate, Destroy, Find).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string _name = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        internal Object MemberwiseCopy() => (Object)MemberwiseClone();

        /// <summary>
        /// Identity hash codes can repeat across objects, unlike Unity's instance IDs, which are
        /// unique.
        /// </summary>
        public int GetInstanceID() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public override string ToString() => name + " (" + GetType().FullName + ")";

        #region NULL SEMANTICS

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        public override int GetHashCode() => GetInstanceID();

        #endregion

        #region INSTANTIATE

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Clone(original, parent, worldPositionStays);
        }

        #endregion

        #region DESTROY

        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsNull(obj))
            {
                return;
            }
            if (t > 0f)
            {
                Host.DestroyLater(obj, Time.time + t);
            }
            else
            {
                Host.pendingDestroy.Add(obj);
            }
        }

        [Obsolete("use Object.Destroy instead.")]
        public static void DestroyObject(Object obj, float t = 0f)
        {
            Destroy(obj, t);
        }

        /// <summary>
        /// Marks the root of a child's hierarchy, while Unity applies this only to root objects and
        /// warns for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.kept = true;
            }
        }

        #endregion

        #region FIND

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        public static Object[] FindObjectsOfType(Type type) => Find(type, false).ToArray();

        internal static IEnumerable<Object> Find(Type type, bool includeInactive)
        {
            if (type == typeof(GameObject))
            {
                return Host.objects.Where(g => !g.destroyed && (includeInactive || g.activeInHierarchy)).ToList();
            }
            return Host.components.Where(c => type.IsInstanceOfType(c) && !c.destroyed
                && (includeInactive || c.gameObject.activeInHierarchy)).ToList();
        }

        #endregion
    }
}
