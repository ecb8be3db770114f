/*
 * Creates a laser projectile from data of the type LaserProjectile.Initialize takes.
 */
using Source.Components.Combat;
using Source.Data;

namespace Source.Services.Factories.Contracts
{
    public interface ILaserProjectileFactory
    {
        LaserProjectile Create(LaserProjectileData projectileData);
    }
}
