// Stands in for UnityEngine.Object: names, instantiation of prefabs, destruction, DontDestroyOnLoad and lookups.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum FindObjectsSortMode
    {
        None = 0,
        InstanceID = 1
    }

    public class Object
    {
        private static int _nextInstanceId = 1;

        internal readonly int InstanceId = _nextInstanceId++;
        internal bool IsDestroyed;

        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object =>
            Instantiate(original, null, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            Instantiate(original, parent, null, null);

        /// <summary>
        /// The rotation is ignored: the stand-in keeps objects axis-aligned.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent)
            where T : Object =>
            Instantiate(original, parent, position, null);

        /// <summary>
        /// Copies the original's whole GameObject into the active scene. beforeAwake runs on the copy
        /// before any of its Awake messages, as a container's injection does.
        /// </summary>
        internal static T Instantiate<T>(T original, Transform parent, Vector3? position,
            Action<GameObject> beforeAwake) where T : Object
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");

            // Unity can also clone other objects, such as a ScriptableObject. Here anything but a
            // GameObject or a component throws.
            GameObject source = original switch
            {
                GameObject gameObject => gameObject,
                Component component => component.gameObject,
                _ => throw new ArgumentException($"Cannot instantiate a {original.GetType().Name}.")
            };

            var copies = new Dictionary<Object, Object>();
            GameObject copy = source.CloneInto(copies);
            copy.name = source.name + "(Clone)";

            // Fields that point inside the copied hierarchy are moved to the copies.
            foreach (var pair in copies)
                if (pair.Key is Component sourceComponent && sourceComponent.GetType() != typeof(Transform))
                    CopyFields(sourceComponent, (Component)pair.Value, copies);

            // Only the parent's position is subtracted, while Unity also undoes the parent's
            // rotation and scale.
            Vector3 localPosition = position.HasValue && parent != null
                ? position.Value - parent.position
                : position ?? source.transform.localPosition;
            copy.transform.SetParentInternal(parent);
            copy.transform.localPosition = localPosition;
            copy.EnterWorld();

            beforeAwake?.Invoke(copy);
            copy.AwakeHierarchy();

            return original is GameObject ? (T)(Object)copy : (T)copies[original];
        }

        public static void Destroy(Object obj)
        {
            switch (obj)
            {
                case null:
                    return;
                case GameObject gameObject:
                    gameObject.DestroyHierarchy();
                    break;
                case Component component:
                    component.gameObject.RemoveComponent(component);
                    break;
                default:
                    obj.IsDestroyed = true;
                    break;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? (target as Component)?.gameObject;
            if (gameObject != null)
                gameObject.transform.root.gameObject.KeptOnLoad = true;
        }

        public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) where T : Object
        {
            IEnumerable<Object> found = typeof(GameObject).IsAssignableFrom(typeof(T))
                ? GameObject.World.Where(gameObject => gameObject.activeInHierarchy)
                : GameObject.World
                    .Where(gameObject => gameObject.activeInHierarchy)
                    .SelectMany(gameObject => gameObject.Components);

            var result = found.OfType<T>();
            if (sortMode == FindObjectsSortMode.InstanceID)
                result = result.OrderBy(item => item.InstanceId);
            return result.ToArray();
        }

        public static T FindFirstObjectByType<T>() where T : Object =>
            FindObjectsByType<T>(FindObjectsSortMode.InstanceID).FirstOrDefault();

        /// <summary>
        /// Unity's ToString appends the type in brackets, but this gives the name alone.
        /// </summary>
        public override string ToString() => name;

        private static void CopyFields(Component source, Component target, Dictionary<Object, Object> copies)
        {
            for (Type type = source.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                           BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // As in Unity, only serialized fields are copied; the rest keep their initial values.
                    if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
                        continue;

                    object value = field.GetValue(source);
                    if (value is Object reference && copies.TryGetValue(reference, out Object copy))
                        value = copy;
                    // A non-Object reference such as a list is shared by the source and the copy,
                    // while Unity's copy gets its own.
                    field.SetValue(target, value);
                }
            }
        }
    }
}
