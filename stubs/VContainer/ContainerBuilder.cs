// Stands in for VContainer's Lifetime, IContainerBuilder, ContainerBuilder, RegistrationBuilder, Register and VContainerException.
using System;
using System.Collections.Generic;

namespace VContainer
{
    /// <summary>
    /// Every registration is a singleton, the only lifetime the game uses.
    /// </summary>
    public enum Lifetime
    {
        Singleton
    }

    public interface IContainerBuilder
    {
        T Register<T>(T registration) where T : RegistrationBuilder;
    }

    public class ContainerBuilder : IContainerBuilder
    {
        private readonly List<RegistrationBuilder> _registrations = new List<RegistrationBuilder>();

        public T Register<T>(T registration) where T : RegistrationBuilder
        {
            _registrations.Add(registration ?? throw new ArgumentNullException(nameof(registration)));
            return registration;
        }

        public IObjectResolver Build() => new Container(_registrations.ToArray());
    }

    public static class ContainerBuilderExtensions
    {
        public static RegistrationBuilder Register<TInterface, TImplementation>(this IContainerBuilder builder,
            Lifetime lifetime) where TImplementation : TInterface =>
            builder.Register(new RegistrationBuilder(typeof(TInterface), typeof(TImplementation)));
    }

    public class VContainerException : Exception
    {
        public VContainerException(string message) : base(message)
        {
        }
    }

    public class RegistrationBuilder
    {
        internal readonly Type ServiceType;
        internal readonly Type ImplementationType;
        internal readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();
        internal object Key;
        internal bool IsEntryPoint;

        internal RegistrationBuilder(Type serviceType, Type implementationType)
        {
            ServiceType = serviceType;
            ImplementationType = implementationType;
        }

        /// <summary>
        /// A keyed registration is found only by its key.
        /// </summary>
        public RegistrationBuilder Keyed(object key)
        {
            Key = key;
            return this;
        }

        /// <summary>
        /// Gives the constructor parameter of that name this value instead of resolving it.
        /// </summary>
        public RegistrationBuilder WithParameter(string name, object value)
        {
            Parameters[name] = value;
            return this;
        }

        internal virtual object Create(Container container) => container.Construct(ImplementationType, Parameters);
    }
}
