// Stands in for VContainer's IObjectResolver and its container: constructor and method injection, lifetimes, disposal.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace VContainer
{
    public interface IObjectResolver : IDisposable
    {
        object Resolve(Type type, object key = null);
    }

    public static class IObjectResolverExtensions
    {
        public static T Resolve<T>(this IObjectResolver resolver) => (T)resolver.Resolve(typeof(T));

        public static T Resolve<T>(this IObjectResolver resolver, object key) => (T)resolver.Resolve(typeof(T), key);
    }

    internal sealed class Container : IObjectResolver
    {
        private const BindingFlags DeclaredMembers =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, MethodInfo[]> InjectMethods = new Dictionary<Type, MethodInfo[]>();

        private readonly RegistrationBuilder[] _registrations;
        private readonly Dictionary<RegistrationBuilder, object> _singletons = new Dictionary<RegistrationBuilder, object>();
        private readonly List<object> _created = new List<object>();
        private bool _isDisposed;

        public Container(RegistrationBuilder[] registrations) => _registrations = registrations;

        internal IEnumerable<RegistrationBuilder> EntryPoints => _registrations.Where(item => item.IsEntryPoint);

        public object Resolve(Type type, object key = null)
        {
            if (type == typeof(IObjectResolver) && key == null)
                return this;

            // The last registration of a type wins, as a later Register overrides an earlier one.
            RegistrationBuilder registration = _registrations.LastOrDefault(item =>
                item.ServiceType == type && Equals(item.Key, key));
            // Resolving IEnumerable<T> or IReadOnlyList<T> also throws here unless that exact type
            // was registered, whereas VContainer gathers every registration of T into such a list.
            if (registration == null)
                throw new VContainerException(
                    $"No registration of {type.FullName}" + (key == null ? "" : $" keyed {key}"));

            // Every registration is cached after its first resolve. A type that VContainer would
            // create anew each time as a transient is shared here.
            if (_singletons.TryGetValue(registration, out object instance))
                return instance;

            instance = registration.Create(this);
            _singletons[registration] = instance;
            _created.Add(instance);
            return instance;
        }

        /// <summary>
        /// Calls every [Inject] method of the instance, private and inherited ones too.
        /// </summary>
        public void Inject(object instance)
        {
            // Only methods are injected, while VContainer also fills fields and properties marked
            // [Inject].
            foreach (MethodInfo method in FindInjectMethods(instance.GetType()))
                method.Invoke(instance, BindingFlags.DoNotWrapExceptions, null, ResolveArguments(method, null), null);
        }

        /// <summary>
        /// Disposes the singletons it made, the latest first, so each goes before what it depends on.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
                return;
            _isDisposed = true;

            for (int i = _created.Count - 1; i >= 0; i--)
                (_created[i] as IDisposable)?.Dispose();
            _created.Clear();
            _singletons.Clear();
        }

        internal object Construct(Type type, IReadOnlyDictionary<string, object> parameters)
        {
            ConstructorInfo[] constructors = type.GetConstructors();
            ConstructorInfo constructor =
                constructors.FirstOrDefault(item => item.IsDefined(typeof(InjectAttribute))) ??
                constructors.OrderByDescending(item => item.GetParameters().Length).FirstOrDefault() ??
                throw new VContainerException($"{type.FullName} has no public constructor");

            return constructor.Invoke(BindingFlags.DoNotWrapExceptions, null,
                ResolveArguments(constructor, parameters), null);
        }

        private object[] ResolveArguments(MethodBase method, IReadOnlyDictionary<string, object> parameters)
        {
            ParameterInfo[] infos = method.GetParameters();
            var arguments = new object[infos.Length];
            for (int i = 0; i < infos.Length; i++)
            {
                if (parameters != null && parameters.TryGetValue(infos[i].Name, out object value))
                    arguments[i] = value;
                else
                    arguments[i] = Resolve(infos[i].ParameterType, infos[i].GetCustomAttribute<KeyAttribute>()?.Key);
            }

            return arguments;
        }

        /// <summary>
        /// Base types' methods come first. An overridden method is called once, through its first declaration.
        /// </summary>
        private static MethodInfo[] FindInjectMethods(Type type)
        {
            if (InjectMethods.TryGetValue(type, out MethodInfo[] methods))
                return methods;

            var chain = new List<Type>();
            for (Type current = type; current != null; current = current.BaseType)
                chain.Insert(0, current);

            methods = chain
                .SelectMany(current => current.GetMethods(DeclaredMembers))
                .Where(method => method.IsDefined(typeof(InjectAttribute)))
                .GroupBy(method => method.GetBaseDefinition())
                .Select(group => group.First())
                .ToArray();
            InjectMethods[type] = methods;
            return methods;
        }
    }
}
