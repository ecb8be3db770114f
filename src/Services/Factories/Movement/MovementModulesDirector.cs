/*
 * Directs the player builder. One collision-check module is built first and shared with the
 * horizontal movement, gravity, jump and ground-snap modules, which are added in that order. The
 * builder must be initialized with player data before Construct, and its GetResult then returns
 * the assembled player.
 */
using System;
using JetBrains.Annotations;
using Source.Data;
using Source.Services.Factories.Movement.Contracts;
using VContainer;

namespace Source.Services.Factories.Movement
{
    public class MovementModulesDirector : IMovementModulesDirector
    {
        private readonly IPlayerMovementModulesBuilder _playerMovementModulesBuilder;

        [UsedImplicitly]
        public MovementModulesDirector([Key(MovementModulesSet.Player)] IPlayerMovementModulesBuilder playerMovementModulesBuilder)
        {
            _playerMovementModulesBuilder = playerMovementModulesBuilder ?? throw new ArgumentNullException(nameof(playerMovementModulesBuilder));
        }

        public void Construct()
        {
            var collisionCheckModule = _playerMovementModulesBuilder.BuildCollisionCheck();
            _playerMovementModulesBuilder.BuildHorizontalMovement(collisionCheckModule);
            _playerMovementModulesBuilder.BuildGravity(collisionCheckModule);
            _playerMovementModulesBuilder.BuildJump(collisionCheckModule);
            _playerMovementModulesBuilder.BuildGroundSnap(collisionCheckModule);
        }
    }
}
