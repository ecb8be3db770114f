/*
 * Melee attack gated by a cooldown that counts up from zero through Update and is ready once it
 * reaches the configured Cooldown. When ready, Attack queries a box overlap in front of the
 * character, gives damage to each hit collider that carries an IDamageable, then plays the melee
 * sound. PlayerAttacker drives Update, Attack and ResetCooldown.
 */
using System;
using Source.Components.Character;
using Source.Components.Combat.AttackModes.Contracts;
using Source.Components.Combat.Contracts;
using Source.Data;
using Source.Extensions;
using Source.Services.Physics.Contracts;
using Source.Services.Random.Contracts;
using Source.StaticData;
using UnityEngine;

namespace Source.Components.Combat.AttackModes
{
    public class MeleeAttackMode : IAttackMode
    {
        private readonly CharacterTransform _characterTransform;
        private readonly PlayerStaticData _staticData;
        private readonly IRandomService _randomService;
        private readonly IOverlapCheckService _overlapCheckService;
        private readonly AttackModeData _data;

        private float _currentCooldown;

        public MeleeAttackMode(CharacterTransform characterTransform, PlayerStaticData staticData,
            IRandomService randomService, IOverlapCheckService overlapCheckService)
        {
            _characterTransform = characterTransform ?? throw new ArgumentNullException(nameof(characterTransform));
            _staticData = staticData ?? throw new ArgumentNullException(nameof(staticData));
            _randomService = randomService ?? throw new ArgumentNullException(nameof(randomService));
            _overlapCheckService =
                overlapCheckService ?? throw new ArgumentNullException(nameof(overlapCheckService));

            _data = _staticData.MeleeModeData;

            // Starting at the full Cooldown lets the first Attack succeed at once.
            _currentCooldown = _data.Cooldown;
        }

        private bool IsOnCooldown => _currentCooldown < _data.Cooldown;

        public void Update(float deltaTime)
        {
            // Counts up only while below Cooldown. With Cooldown 0.5 and 0.2 s frames the value
            // goes 0, 0.2, 0.4, 0.6, so the mode is ready after the third frame. A Cooldown of 0
            // is never on cooldown.
            if (IsOnCooldown)
                _currentCooldown += deltaTime;
        }

        public void Attack()
        {
            if (IsOnCooldown)
                return;

            _currentCooldown = 0f;

            OverlapCheckData checkData = _staticData.TargetCheckData;
            Vector2 offset = checkData.Offset;
            // Mirrors the box offset when facing left, so (1, 0) becomes (-1, 0).
            offset.x *= _characterTransform.IsFacingRight ? 1 : -1;

            var targets = _overlapCheckService.Overlap(_characterTransform.Position + offset, checkData.CheckSize,
                checkData.ContactFilter, out int count);

            // Only the first count entries of the returned list are read.
            for (int i = 0; i < count; i++)
            {
                if (!targets[i].TryGetComponent(out IDamageable damageable))
                    continue;

                // Each target gets its own roll between MinDamage and MaxDamage.
                float damage = _randomService.Next(_data.MinDamage, _data.MaxDamage);
                damageable.TakeDamage(damage);
            }
            
            SoundFXManager.instance.PlayFX(_staticData.SoundData.melee, 1);
        }

        /// <summary>
        /// Setting the value to zero restarts the full wait rather than ending it, so after a mode
        /// switch this mode cannot attack until Cooldown has passed.
        /// </summary>
        public void ResetCooldown()
        {
            _currentCooldown = 0f;
        }
    }
}
