// Engine stand-in: Unity's serialization rules (which fields the editor would save), shared by Instantiate, Resources and wiring.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>
        /// Public or [SerializeField] instance fields, not [NonSerialized], not readonly, of the type and its bases
        /// (stopping at the engine's Object, Component, Behaviour and MonoBehaviour).
        /// </summary>
        internal static FieldInfo[] Fields(Type type)
        {
            if (!_fields.TryGetValue(type, out var fields))
            {
                var list = new List<FieldInfo>();
                for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                    && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly));
                }
                _fields[type] = fields = list.ToArray();
            }
            return fields;
        }

        /// <summary>
        /// A [Serializable] class of the game (not a Unity object, delegate or System collection).
        /// </summary>
        internal static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
                && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType && t != typeof(string) && t.Namespace?.StartsWith("System") != true;
        }

        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        internal static Type ElementType(Type t) => t.IsArray ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null;

        /// <summary>
        /// A copy as Unity's serializer makes it: Unity objects through the map (or kept), serializable classes,
        /// arrays and lists copied deep, values as they are.
        /// </summary>
        internal static object Copy(object value, Func<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map(o);
                case Array array:
                    var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        copy.SetValue(Copy(array.GetValue(i), map), i);
                    }
                    return copy;
            }
            var type = value.GetType();
            if (IsList(type))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                {
                    list.Add(Copy(item, map));
                }
                return list;
            }
            if (IsSerializableClass(type))
            {
                var clone = Activator.CreateInstance(type, true);
                CopyFields(value, clone, Fields(type), map);
                return clone;
            }
            return value;
        }

        internal static void CopyFields(object from, object to, IEnumerable<FieldInfo> fields, Func<Object, Object> map)
        {
            foreach (var f in fields)
            {
                f.SetValue(to, Copy(f.GetValue(from), map));
            }
        }
    }
}
