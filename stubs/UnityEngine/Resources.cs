// Stands in for UnityEngine.Resources: each asset is a file Resources/PATH.json beside the program, holding its type and serialized fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> Loaded = new Dictionary<string, Object>();

        private static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>
        /// Null when no asset of that type is at the path. A prefab loaded as a component type gives
        /// that component of its root.
        /// </summary>
        public static T Load<T>(string path) where T : Object => AsType<T>(LoadAsset(path));

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Root, path);
            if (!Directory.Exists(folder))
                return Array.Empty<T>();

            return Directory.GetFiles(folder, "*.json", SearchOption.AllDirectories)
                .OrderBy(file => file, StringComparer.Ordinal)
                .Select(file => Path.GetRelativePath(Root, file).Replace('\\', '/'))
                .Select(file => AsType<T>(LoadAsset(file.Substring(0, file.Length - ".json".Length))))
                .Where(asset => asset != null)
                .ToArray();
        }

        internal static void Clear() => Loaded.Clear();

        private static T AsType<T>(Object asset) where T : Object =>
            asset as T ?? (asset is GameObject prefab ? prefab.GetComponent(typeof(T)) as T : null);

        private static Object LoadAsset(string path)
        {
            path = path.Trim('/');
            if (Loaded.TryGetValue(path, out Object cached))
                return cached;

            string file = Path.Combine(Root, path + ".json");
            if (!File.Exists(file))
                return null;

            using JsonDocument document = JsonDocument.Parse(File.ReadAllText(file));
            JsonElement root = document.RootElement;
            Type type = Type.GetType(root.GetProperty("type").GetString(), throwOnError: true);
            string name = Path.GetFileName(path);

            if (type == typeof(GameObject))
            {
                var prefab = new GameObject(name, inWorld: false);
                Loaded[path] = prefab;
                if (root.TryGetProperty("layer", out JsonElement layer))
                    prefab.layer = layer.GetInt32();

                // Every component exists before any field is read, so "#Type" references resolve.
                var components = new List<(Component, JsonElement)>();
                if (root.TryGetProperty("components", out JsonElement list))
                {
                    foreach (JsonElement entry in list.EnumerateArray())
                    {
                        Type componentType = Type.GetType(entry.GetProperty("type").GetString(), throwOnError: true);
                        Component component = typeof(Transform).IsAssignableFrom(componentType) &&
                                              prefab.transform.GetType() == componentType
                            ? prefab.transform
                            : prefab.AddComponentInternal(componentType);
                        components.Add((component, entry));
                    }
                }

                foreach ((Component component, JsonElement entry) in components)
                    Fill(component, entry, prefab);
                return prefab;
            }

            var asset = (Object)Activator.CreateInstance(type, nonPublic: true);
            asset.name = name;
            Loaded[path] = asset;
            Fill(asset, root, null);
            return asset;
        }

        private static void Fill(object target, JsonElement fields, GameObject owner)
        {
            foreach (JsonProperty property in fields.EnumerateObject())
            {
                if (property.Name == "type")
                    continue;

                // Any field is filled, even a private one without [SerializeField], and a property
                // with no such field throws. Unity reads only serialized fields and drops data for
                // fields that are missing.
                FieldInfo field = FindField(target.GetType(), property.Name) ??
                                  throw new InvalidDataException(
                                      $"{target.GetType().Name} has no serialized field {property.Name}.");
                field.SetValue(target, Read(property.Value, field.FieldType, owner));
            }
        }

        /// <summary>
        /// A field by its name, or the backing field of a property marked [field: SerializeField].
        /// </summary>
        private static FieldInfo FindField(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                       BindingFlags.DeclaredOnly;
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, flags) ?? type.GetField($"<{name}>k__BackingField", flags);
                if (field != null)
                    return field;
            }

            return null;
        }

        private static object Read(JsonElement value, Type type, GameObject owner)
        {
            if (value.ValueKind == JsonValueKind.Null)
                return null;
            if (type == typeof(float))
                return value.GetSingle();
            if (type == typeof(int))
                return value.GetInt32();
            if (type == typeof(bool))
                return value.GetBoolean();
            if (type == typeof(string))
                return value.GetString();
            if (type.IsEnum)
                return value.ValueKind == JsonValueKind.String
                    ? Enum.Parse(type, value.GetString())
                    : Enum.ToObject(type, value.GetInt32());

            if (type.IsArray)
            {
                Type elementType = type.GetElementType();
                JsonElement[] items = value.EnumerateArray().ToArray();
                Array array = Array.CreateInstance(elementType, items.Length);
                for (int i = 0; i < items.Length; i++)
                    array.SetValue(Read(items[i], elementType, owner), i);
                return array;
            }

            if (typeof(Object).IsAssignableFrom(type))
                return Reference(value.GetString(), type, owner);

            // A serializable struct or class, field by field.
            object instance = Activator.CreateInstance(type, nonPublic: true);
            Fill(instance, value, owner);
            return instance;
        }

        /// <summary>
        /// "#TypeName" is a component on the same GameObject; anything else is a Resources path.
        /// </summary>
        private static Object Reference(string text, Type type, GameObject owner)
        {
            if (text.StartsWith("#"))
            {
                string typeName = text.Substring(1);
                return owner?.Components.FirstOrDefault(component =>
                    type.IsInstanceOfType(component) && component.GetType().Name == typeName);
            }

            Object asset = LoadAsset(text) ?? throw new InvalidDataException($"No asset at Resources/{text}.");
            return typeof(Component).IsAssignableFrom(type) && asset is GameObject prefab
                ? prefab.GetComponent(type)
                : asset;
        }
    }
}
