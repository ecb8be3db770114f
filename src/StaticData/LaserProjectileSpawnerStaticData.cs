/*
 * Pool settings and projectile data read by LaserProjectileSpawner.Initialize.
 */
using UnityEngine;
using Source.Data;

namespace Source.StaticData
{
    [CreateAssetMenu(
        fileName = "LaserProjectileSpawnerStaticData",
        menuName = "StaticData/LaserProjectileSpawnerStaticData")]
    public class LaserProjectileSpawnerStaticData : ScriptableObject
    {
        [Min(0f)] public int DefaultCapacity;
        /// <summary>
        /// Kept at 1 or more, because ObjectPool rejects a maximum size of zero or less.
        /// </summary>
        [Min(1f)] public int MaxSize;
        public LaserProjectileData ProjectileData;
    }
}
