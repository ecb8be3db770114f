/*
 * Ranged attack using the same count-up cooldown as the melee mode. When ready, Attack spawns a
 * laser at an offset in front of the character and hooks its Hit and Expired events to damage and
 * despawn. It then launches the laser along the character's forward direction and plays the shoot
 * sound. The spawner supplies and takes back projectiles, and this mode subscribes anew for each
 * shot.
 */
using System;
using Source.Components.Character;
using Source.Components.Combat.AttackModes.Contracts;
using Source.Components.Combat.Contracts;
using Source.Data;
using Source.Services.Random.Contracts;
using Source.Services.Spawners.Contracts;
using Source.StaticData;

namespace Source.Components.Combat.AttackModes
{
    public class RangedAttackMode : IAttackMode
    {
        private readonly ILaserProjectileSpawner _spawner;
        private readonly CharacterTransform _characterTransform;
        private readonly PlayerStaticData _staticData;
        private readonly IRandomService _randomService;
        private readonly AttackModeData _data;

        private float _currentCooldown;

        public RangedAttackMode(ILaserProjectileSpawner spawner, CharacterTransform characterTransform,
            PlayerStaticData staticData, IRandomService randomService)
        {
            _spawner = spawner ?? throw new ArgumentNullException(nameof(spawner));
            _characterTransform = characterTransform ?? throw new ArgumentNullException(nameof(characterTransform));
            _staticData = staticData ?? throw new ArgumentNullException(nameof(staticData));
            _randomService = randomService ?? throw new ArgumentNullException(nameof(randomService));

            _data = _staticData.RangeModeData;

            // Starting at the full Cooldown lets the first shot fire immediately.
            _currentCooldown = _data.Cooldown;
        }

        private bool IsOnCooldown => _currentCooldown < _data.Cooldown;

        public void Update(float deltaTime)
        {
            if (IsOnCooldown)
                _currentCooldown += deltaTime;
        }

        public void Attack()
        {
            if (IsOnCooldown)
                return;

            _currentCooldown = 0f;

            var spawnOffset = _staticData.LaserProjectilesSpawnOffset;
            // Mirrors the x of the spawn offset when facing left.
            spawnOffset.x *= _characterTransform.IsFacingRight ? 1 : -1;

            var projectile = _spawner.Spawn(_characterTransform.Position + spawnOffset);

            // LaserProjectile clears Hit and Expired after either one fires. These handlers
            // therefore run at most once per launch and do not pile up if a despawned instance is
            // spawned again.
            projectile.Hit += (hitProjectile, other) =>
            {
                // Only colliders carrying an IDamageable take damage; the laser is despawned on
                // every hit, as the projectile stops there and can no longer expire.
                if (other.TryGetComponent(out IDamageable damageable))
                {
                    // Damage is rolled per hit, between MinDamage and MaxDamage of RangeModeData.
                    float damage = _randomService.Next(_data.MinDamage, _data.MaxDamage);

                    damageable.TakeDamage(damage);
                }

                _spawner.Despawn(hitProjectile);
            };

            // An expired laser is despawned without dealing any damage.
            projectile.Expired += expiredProjectile =>
                _spawner.Despawn(expiredProjectile);

            // Passing the character's layer makes the laser skip triggers from colliders on the
            // shooter's own layer.
            projectile.Launch(_characterTransform.Forward, _characterTransform.Layer);
            SoundFXManager.instance.PlayFX(_staticData.SoundData.shoot, 1);
        }

        /// <summary>
        /// As in the melee mode, setting zero restarts the wait instead of ending it.
        /// </summary>
        public void ResetCooldown()
        {
            _currentCooldown = 0f;
        }
    }
}
