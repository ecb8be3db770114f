/*
 * Builds one laser projectile from its prefab under a shared parent and hands it its projectile
 * data. LaserProjectileSpawner calls Create whenever its pool needs a new instance.
 */
using System;
using JetBrains.Annotations;
using Source.Components.Combat;
using Source.Services.AssetsManagement.Constants;
using Source.Services.AssetsManagement.Contracts;
using Source.Services.Factories.Contracts;
using Source.Data;
using UnityEngine;
using VContainer;
using VContainer.Unity;

namespace Source.Services.Factories
{
    public class LaserProjectileFactory : ILaserProjectileFactory
    {
        private readonly IObjectResolver _objectResolver;
        private readonly IAssetsProvider _assetsProvider;
        private Transform _projectilesParent;

        [UsedImplicitly]
        public LaserProjectileFactory(IObjectResolver objectResolver)
        {
            _objectResolver = objectResolver ?? throw new ArgumentNullException(nameof(objectResolver));
            _assetsProvider = objectResolver.Resolve<IAssetsProvider>();
        }

        public LaserProjectile Create(LaserProjectileData projectileData)
        {
            LaserProjectile prefab = _assetsProvider.Load<LaserProjectile>(PrefabsPaths.LaserProjectile);
            // The "Projectiles" parent is made once, on the first call, and holds every projectile
            // this factory creates.
            _projectilesParent ??= new GameObject("Projectiles").transform;

            // No position is given here, because LaserProjectileSpawner.Spawn sets it each time a
            // projectile leaves the pool.
            LaserProjectile projectile = _objectResolver
                .Instantiate(prefab, _projectilesParent);
            
            // Initialize runs only here, at creation, and not each time the pool hands the
            // projectile out again.
            projectile.Initialize(projectileData);
            return projectile;
        }
    }
}
