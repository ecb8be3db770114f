/*
 * Pools laser projectiles made by the factory, using Unity's ObjectPool. Initialize builds the
 * pool from spawner data and must come before Spawn or Despawn. Spawn and Despawn switch a
 * projectile on and off themselves, because the pool gets no get or release callbacks.
 */
using System;
using Source.Components.Combat;
using Source.Services.Factories.Contracts;
using Source.Services.Spawners.Contracts;
using Source.StaticData;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Pool;

namespace Source.Services.Spawners
{
    public class LaserProjectileSpawner : ILaserProjectileSpawner
    {
        private readonly ILaserProjectileFactory _laserProjectileFactory;
        private ObjectPool<LaserProjectile> _pool;

        [UsedImplicitly]
        public LaserProjectileSpawner(ILaserProjectileFactory laserProjectileFactory)
        {
            _laserProjectileFactory = laserProjectileFactory ?? throw new ArgumentNullException(nameof(laserProjectileFactory));
        }

        public void Initialize(LaserProjectileSpawnerStaticData staticData)
        {
            if (staticData == null)
                throw new ArgumentNullException(nameof(staticData));

            _pool = new ObjectPool<LaserProjectile>(
                createFunc: () => _laserProjectileFactory.Create(staticData.ProjectileData),
                actionOnDestroy: projectile => UnityEngine.Object.Destroy(projectile.gameObject),
                collectionCheck: true,
                defaultCapacity: staticData.DefaultCapacity,
                maxSize: staticData.MaxSize);
        }

        public LaserProjectile Spawn(Vector2 position)
        {
            // Reuses a pooled projectile when one is available and otherwise creates one through
            // the factory.
            LaserProjectile projectile = _pool.Get();
            projectile.transform.position = position;
            projectile.gameObject.SetActive(true);
            return projectile;
        }

        public void Despawn(LaserProjectile projectile)
        {
            projectile.gameObject.SetActive(false);
            _pool.Release(projectile);
        }
    }
}
