// Stands in for VContainer's attributes: [Inject] on constructors and methods, [Key] on parameters.
using System;

namespace VContainer
{
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method)]
    public sealed class InjectAttribute : Attribute
    {
    }

    /// <summary>
    /// Resolves the parameter from the registration made with the same key (compared with Equals).
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class KeyAttribute : Attribute
    {
        public KeyAttribute(object key) => Key = key;

        public object Key { get; }
    }
}
