// Engine stand-in: the host's scene wiring (fills null serialized references as a scene file would).
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public static partial class Host
    {
        private static readonly List<Type> _wiring = new List<Type>();

        /// <summary>
        /// Fills the component's null serialized references with objects of its own, children named after the fields.
        /// </summary>
        public static void Wire(Component component)
        {
            _wiring.Add(component.GetType());
            WireFields(component, () => component.transform);
            _wiring.RemoveAt(_wiring.Count - 1);
        }

        private static void WireFields(object target, Func<Transform> parent)
        {
            foreach (var field in Serialization.Fields(target.GetType()))
            {
                var value = field.GetValue(target);
                var type = field.FieldType;
                if (value == null)
                {
                    field.SetValue(target, type == typeof(string) ? "" : type.IsArray ? Array.CreateInstance(type.GetElementType(), 0)
                        : Serialization.IsList(type) ? Activator.CreateInstance(type) : Create(type, field.Name, parent));
                }
                else if (value is Array array)
                {
                    for (int i = 0; i < array.Length; i++)
                    {
                        if (array.GetValue(i) == null)
                        {
                            array.SetValue(Create(type.GetElementType(), field.Name + "[" + i + "]", parent), i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The object that wiring puts in a field of that type, or null for what a scene leaves empty.
        /// </summary>
        private static object Create(Type type, string name, Func<Transform> parent)
        {
            if (type.IsAbstract || type.IsInterface || type == typeof(AudioClip) || type == typeof(Material)
                || typeof(Texture).IsAssignableFrom(type) || type == typeof(AudioMixerGroup))
            {
                return null;
            }
            if (type == typeof(Sprite))
            {
                return new Sprite { name = name };
            }
            if (Serialization.IsSerializableClass(type))
            {
                var instance = Activator.CreateInstance(type, true);
                Transform holder = null;
                WireFields(instance, () => holder ?? (holder = Child(name, parent(), typeof(Transform)).transform));
                return instance;
            }
            if (type == typeof(GameObject))
            {
                return Child(name, parent(), typeof(Transform));
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                var child = Child(name, parent(), type);
                return child.GetComponent(type);
            }
            return null;
        }

        private static GameObject Child(string name, Transform parent, Type type)
        {
            var child = new GameObject(name);
            child.SetActive(false);
            child.transform.SetParent(parent, false);
            var component = type == typeof(Transform) ? child.transform : child.AddComponent(type);
            if (component is MonoBehaviour && !_wiring.Contains(type))
            {
                Wire(component);
            }
            child.SetActive(true);
            return child;
        }
    }
}
