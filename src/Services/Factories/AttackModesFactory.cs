/*
 * Builds the player's melee and ranged attack modes, passing each the character transform and
 * player data together with the shared services this factory receives from the container. Melee
 * mode gets the random and overlap-check services, and ranged mode gets the projectile spawner and
 * the random service. Each call returns a new instance.
 */
using System;
using JetBrains.Annotations;
using Source.Components.Character;
using Source.Components.Combat.AttackModes;
using Source.Services.Factories.Contracts;
using Source.Services.Physics.Contracts;
using Source.Services.Random.Contracts;
using Source.Services.Spawners.Contracts;
using Source.StaticData;
using VContainer;

namespace Source.Services.Factories
{
    public class AttackModesFactory : IAttackModesFactory
    {
        private readonly IRandomService _randomService;
        private readonly IOverlapCheckService _overlapCheckService;
        private readonly ILaserProjectileSpawner _laserProjectileSpawner;

        [UsedImplicitly]
        public AttackModesFactory(
            IRandomService randomService,
            IOverlapCheckService overlapCheckService,
            ILaserProjectileSpawner laserProjectileSpawner)
        {
            // Null dependencies fail here, at construction, rather than on the first Create call.
            _randomService = randomService ?? throw new ArgumentNullException(nameof(randomService));
            _overlapCheckService = overlapCheckService ?? throw new ArgumentNullException(nameof(overlapCheckService));
            _laserProjectileSpawner = laserProjectileSpawner ?? throw new ArgumentNullException(nameof(laserProjectileSpawner));
        }
        
        public MeleeAttackMode CreateMelee(CharacterTransform characterTransform, PlayerStaticData staticData)
            => new (characterTransform, staticData, _randomService, _overlapCheckService);
        
        public RangedAttackMode CreateRanged(CharacterTransform characterTransform, PlayerStaticData staticData)
            => new (_laserProjectileSpawner, characterTransform, staticData, _randomService);
    }
}
