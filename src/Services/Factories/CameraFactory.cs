/*
 * Spawns the player camera prefab through the container and points its Cinemachine camera at the
 * given transform.
 */
using System;
using JetBrains.Annotations;
using Source.Services.AssetsManagement.Constants;
using Source.Services.AssetsManagement.Contracts;
using Source.Services.Factories.Contracts;
using Unity.Cinemachine;
using UnityEngine;
using VContainer;
using VContainer.Unity;

namespace Source.Services.Factories
{
    public class CameraFactory : ICameraFactory
    {
        private readonly IObjectResolver _objectResolver;
        private readonly IAssetsProvider _assetsProvider;

        [UsedImplicitly]
        public CameraFactory(IObjectResolver objectResolver)
        {
            _objectResolver = objectResolver ?? throw new ArgumentNullException(nameof(objectResolver));
            // The asset provider is resolved from the container here instead of arriving as a
            // constructor parameter, and the resolver is kept for instantiating.
            _assetsProvider = objectResolver.Resolve<IAssetsProvider>();
        }

        public void Create(Transform player)
        {
            GameObject prefab = _assetsProvider.Load<GameObject>(PrefabsPaths.PlayerCamera);
            // GetComponentInChildren also checks the root object. If the prefab has no
            // CinemachineCamera, camera is null and the next line throws.
            CinemachineCamera camera = _objectResolver
                .Instantiate(prefab)
                .GetComponentInChildren<CinemachineCamera>();
            
            // Follow makes the camera track the player transform as it moves.
            camera.Follow = player;
        }
    }
}
