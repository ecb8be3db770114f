/*
 * Places lasers at a position and takes them back; RangedAttackMode despawns each one on hit or
 * expiry.
 */
using Source.Components.Combat;
using Source.StaticData;
using UnityEngine;

namespace Source.Services.Spawners.Contracts
{
    public interface ILaserProjectileSpawner
    {
        void Initialize(LaserProjectileSpawnerStaticData staticData);

        LaserProjectile Spawn(Vector2 position);
        
        void Despawn(LaserProjectile projectile);
    }
}
