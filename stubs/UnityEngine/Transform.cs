// Engine stand-in: UnityEngine.Transform and RectTransform (parent/child world-local math).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        #region HIERARCHY

        /// <summary>
        /// Read-only here; Unity's Transform.parent also has a setter.
        /// </summary>
        public Transform parent
        {
            get { return _parent; }
        }

        public Transform root => _parent == null ? this : _parent.root;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Transform Find(string n)
        {
            Transform current = this;
            foreach (var part in n.Split('/'))
            {
                current = current.children.Find(c => c.name == part && !c.destroyed);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
            }
            Host.ActiveChanged(gameObject, was);
        }

        /// <summary>
        /// Takes the place of the object's old transform (a RectTransform replacing a Transform).
        /// </summary>
        internal void Replace(Transform old)
        {
            localPosition = old.localPosition;
            localRotation = old.localRotation;
            localScale = old.localScale;
            _parent = old._parent;
            if (_parent != null)
            {
                _parent.children[_parent.children.IndexOf(old)] = this;
            }
            children.AddRange(old.children);
            foreach (var child in children)
            {
                child._parent = this;
            }
            old.destroyed = true;
            Host.components.Remove(old);
        }

        #endregion

        #region WORLD SPACE

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        /// <summary>
        /// Multiplies the scales axis by axis and ignores rotation; Unity's lossyScale comes from
        /// the world matrix, so it differs under rotated, unevenly scaled parents.
        /// </summary>
        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            var local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return _parent == null ? local : _parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var local = _parent == null ? p : _parent.InverseTransformPoint(p);
            var v = Quaternion.Inverse(localRotation) * (local - localPosition);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        #endregion

        #region MOVES

        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var d = worldPosition - position;
            if (d != Vector3.zero)
            {
                rotation = Quaternion.LookRotation(d, worldUp);
            }
        }

        #endregion
    }

    /// <summary>
    /// Empty here; Unity's RectTransform adds anchors, pivot, sizeDelta and rect.
    /// </summary>
    public sealed class RectTransform : Transform
    {
    }
}
