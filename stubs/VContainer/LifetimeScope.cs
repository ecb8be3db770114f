// Stands in for VContainer.Unity.LifetimeScope: builds its container in Awake and disposes it in OnDestroy.
using UnityEngine;

namespace VContainer.Unity
{
    public class LifetimeScope : MonoBehaviour
    {
        public IObjectResolver Container { get; private set; }

        /// <summary>
        /// Builds the container, then resolves each entry point and calls its Initialize, in
        /// registration order.
        /// </summary>
        protected virtual void Awake()
        {
            var builder = new ContainerBuilder();
            Configure(builder);
            var container = (Container)builder.Build();
            Container = container;

            foreach (RegistrationBuilder entryPoint in container.EntryPoints)
            {
                if (container.Resolve(entryPoint.ServiceType, entryPoint.Key) is IInitializable initializable)
                    initializable.Initialize();
            }
        }

        protected virtual void OnDestroy() => Container?.Dispose();

        protected virtual void Configure(IContainerBuilder builder)
        {
        }
    }
}
