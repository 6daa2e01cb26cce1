// Engine stand-in: UnityEngine.Resources and TextAsset (files in "Resources" beside the assemblies, cached by path).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;

        public string text { get; private set; }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

        private static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>
        /// A .txt file is a TextAsset; a .json file an asset GameObject (never woken) holding the requested component.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            path = path.Replace('\\', '/').Trim('/');
            if (!_cache.TryGetValue(path, out var asset))
            {
                var file = Path.Combine(Root, path);
                if (File.Exists(file + ".txt"))
                {
                    asset = new TextAsset(File.ReadAllText(file + ".txt")) { name = Path.GetFileName(path) };
                }
                else if (File.Exists(file + ".json"))
                {
                    asset = new GameObject(Path.GetFileName(path), true);
                }
                else
                {
                    return null;
                }
                _cache[path] = asset;
            }
            if (asset is GameObject go && systemTypeInstance != typeof(Object) && systemTypeInstance != typeof(GameObject))
            {
                if (!typeof(Component).IsAssignableFrom(systemTypeInstance))
                {
                    return null;
                }
                var component = go.GetComponent(systemTypeInstance);
                // A missing component is added and filled from the JSON file here, so any
                // component type succeeds, whereas Unity returns null when the root of the asset
                // lacks that component.
                if (component == null)
                {
                    component = go.AddComponent(systemTypeInstance);
                    using (var json = JsonDocument.Parse(File.ReadAllText(Path.Combine(Root, path) + ".json")))
                    {
                        Fill(component, json.RootElement);
                    }
                }
                return component;
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var folder = Path.Combine(Root, path);
            if (!Directory.Exists(folder))
            {
                return new T[0];
            }
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .Where(f => f.EndsWith(".txt") || f.EndsWith(".json"))
                .Select(f => Path.GetRelativePath(Root, f).Replace('\\', '/'))
                .OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load(f.Substring(0, f.LastIndexOf('.')), typeof(T)))
                .OfType<T>().ToArray();
        }

        /// <summary>
        /// Frees nothing and leaves every cached asset in place, whereas Unity unloads assets that
        /// are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        #region JSON

        private static void Fill(object target, JsonElement json)
        {
            foreach (var field in Serialization.Fields(target.GetType()))
            {
                if (json.TryGetProperty(field.Name, out var value))
                {
                    field.SetValue(target, Read(value, field.FieldType, field.GetValue(target)));
                }
            }
        }

        private static object Read(JsonElement json, Type type, object existing)
        {
            if (json.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            if (type.IsEnum)
            {
                return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString()) : Enum.ToObject(type, json.GetInt64());
            }
            var element = Serialization.ElementType(type);
            if (element != null)
            {
                var items = json.EnumerateArray().Select(e => Read(e, element, null)).ToList();
                if (type.IsArray)
                {
                    var array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++)
                    {
                        array.SetValue(items[i], i);
                    }
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                items.ForEach(i => list.Add(i));
                return list;
            }
            if (json.ValueKind == JsonValueKind.Object)
            {
                var obj = existing ?? Activator.CreateInstance(type, true);
                Fill(obj, json);
                return obj;
            }
            return JsonSerializer.Deserialize(json.GetRawText(), type);
        }

        #endregion
    }
}
