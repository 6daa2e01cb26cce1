// Engine stand-in: what Unity's Object.Instantiate does (clones a GameObject tree, remapping references inside it).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = original.MemberwiseCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component c)
                {
                    CopyComponent(c, (Component)pair.Value, map);
                }
                else if (pair.Value != root)
                {
                    ((GameObject)pair.Value).SetActive(((GameObject)pair.Key).activeSelf);
                }
            }
            var t = root.transform;
            if (parent != null)
            {
                t.SetParent(parent, false);
            }
            if (parent == null || worldPositionStays)
            {
                t.position = source.transform.position;
                t.rotation = source.transform.rotation;
            }
            root.SetActive(source.activeSelf);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            clone.SetActive(false);
            map[source] = clone;
            foreach (var c in source.components.Where(c => !c.destroyed))
            {
                Component copy;
                if (c is Transform)
                {
                    copy = c is RectTransform ? clone.AddComponent<RectTransform>() : clone.transform;
                }
                else
                {
                    copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.gameObject = clone;
                    clone.components.Add(copy);
                    Host.components.Add(copy);
                }
                map[c] = copy;
            }
            foreach (var child in source.transform.children.Where(ch => !ch.destroyed))
            {
                CloneTree(child.gameObject, map).transform.SetParent(clone.transform, false);
            }
            return clone;
        }

        private static void CopyComponent(Component from, Component to, Dictionary<Object, Object> map)
        {
            Func<Object, Object> remap = o => map.TryGetValue(o, out var mapped) ? mapped : o;
            if (from is Transform t)
            {
                var copy = (Transform)to;
                copy.localPosition = t.localPosition;
                copy.localRotation = t.localRotation;
                copy.localScale = t.localScale;
                return;
            }
            var fields = from.GetType().Assembly == typeof(Object).Assembly ? EngineFields(from.GetType()) : Serialization.Fields(from.GetType());
            Serialization.CopyFields(from, to, fields, remap);
            if (from is Behaviour b)
            {
                ((Behaviour)to).enabled = b.enabled;
            }
        }

        /// <summary>
        /// The state of an engine component: every writable field below Behaviour/Component.
        /// </summary>
        private static IEnumerable<FieldInfo> EngineFields(Type type)
        {
            for (var t = type; t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly)
                    {
                        yield return f;
                    }
                }
            }
        }
    }
}
