// Stands in for VContainer.Unity: IInitializable, RegisterEntryPoint, RegisterComponentInNewPrefab and the injecting Instantiate.
using System;
using UnityEngine;

namespace VContainer.Unity
{
    public interface IInitializable
    {
        void Initialize();
    }

    public class ComponentRegistrationBuilder : RegistrationBuilder
    {
        private readonly Component _prefab;
        private bool _dontDestroyOnLoad;

        internal ComponentRegistrationBuilder(Component prefab, Type type)
            : base(type, type) =>
            _prefab = prefab;

        public ComponentRegistrationBuilder DontDestroyOnLoad()
        {
            _dontDestroyOnLoad = true;
            return this;
        }

        internal override object Create(Container container)
        {
            Component instance = ObjectResolverUnityExtensions.InstantiateInjected(container, _prefab, null, null);
            if (_dontDestroyOnLoad)
                UnityEngine.Object.DontDestroyOnLoad(instance);
            return instance;
        }
    }

    public static class ContainerBuilderUnityExtensions
    {
        /// <summary>
        /// The owning LifetimeScope resolves it and calls Initialize right after the build.
        /// </summary>
        public static RegistrationBuilder RegisterEntryPoint<T>(this IContainerBuilder builder, Lifetime lifetime) =>
            builder.Register(new RegistrationBuilder(typeof(T), typeof(T)) { IsEntryPoint = true });

        /// <summary>
        /// The prefab is instantiated, with injection, when the component is first resolved.
        /// </summary>
        public static ComponentRegistrationBuilder RegisterComponentInNewPrefab<T>(this IContainerBuilder builder,
            T prefab, Lifetime lifetime) where T : Component =>
            builder.Register(new ComponentRegistrationBuilder(prefab, typeof(T)));
    }

    /// <summary>
    /// Each overload injects every component of the copy before any of its Awake messages.
    /// The rotation is ignored, as the stand-in's Instantiate does.
    /// </summary>
    public static class ObjectResolverUnityExtensions
    {
        public static GameObject Instantiate(this IObjectResolver resolver, GameObject prefab) =>
            InstantiateInjected(resolver, prefab, null, null);

        public static GameObject Instantiate(this IObjectResolver resolver, GameObject prefab, Transform parent) =>
            InstantiateInjected(resolver, prefab, parent, null);

        public static T Instantiate<T>(this IObjectResolver resolver, T prefab, Transform parent) where T : Component =>
            InstantiateInjected(resolver, prefab, parent, null);

        public static T Instantiate<T>(this IObjectResolver resolver, T prefab, Vector3 position, Quaternion rotation,
            Transform parent) where T : Component =>
            InstantiateInjected(resolver, prefab, parent, position);

        internal static T InstantiateInjected<T>(IObjectResolver resolver, T prefab, Transform parent,
            Vector3? position) where T : UnityEngine.Object =>
            UnityEngine.Object.Instantiate(prefab, parent, position, copy =>
            {
                foreach (Component component in copy.GetComponentsInChildren<Component>())
                    ((Container)resolver).Inject(component);
            });
    }
}
