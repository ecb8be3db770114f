/*
 * Builds the player character and attaches its movement modules one at a time. Initialize creates
 * the player through the factory and stores the static data. Each Build method then constructs one
 * module from that data and adds it to the player, and GetResult returns the player.
 * BuildCollisionCheck runs first, so its result can be passed into the other modules.
 */
using System;
using JetBrains.Annotations;
using Platformer2DPackage;
using Source.MovementModules;
using Source.MovementModules.Contracts;
using Source.Services.Factories.Contracts;
using Source.Services.Factories.Movement.Contracts;
using Source.Services.Input.Contracts;
using Source.StaticData;

namespace Source.Services.Factories.Movement
{
    public class PlayerMovementModulesBuilder : IPlayerMovementModulesBuilder
    {
        private readonly IInputService _inputService;
        private readonly IPlayerFactory _playerFactory;
        /// <summary>
        /// Both fields stay null until Initialize, so any Build call made before it throws
        /// NullReferenceException.
        /// </summary>
        private PlayerStaticData _playerStaticData;
        private CharacterMovement2D _player;

        [UsedImplicitly]
        public PlayerMovementModulesBuilder(IInputService inputService, IPlayerFactory playerFactory)
        {
            _inputService = inputService ?? throw new ArgumentNullException(nameof(inputService));
            _playerFactory = playerFactory ?? throw new ArgumentNullException(nameof(playerFactory));
        }
        
        public void Initialize(PlayerStaticData playerStaticData)
        {
            _playerStaticData = playerStaticData ?? throw new ArgumentNullException(nameof(playerStaticData));
            // Each Initialize spawns a new player and replaces the stored one. Modules built
            // earlier stay on the old player.
            _player = _playerFactory.Create(_playerStaticData);
        }

        public ICollisionCheck BuildCollisionCheck()
        {
            // Ground and ceiling check data are passed by readonly reference.
            var collisionCheckModule = new CollisionCheckModule(
                in _playerStaticData.GroundCheckData,
                in _playerStaticData.CeilingCheckData);
            
            _player.AddModule(collisionCheckModule);
            // Returned so that the same instance feeds the collision queries of every other
            // module.
            return collisionCheckModule;
        }

        public void BuildGravity(ICollisionCheck collisionCheckModule) => _player.AddModule(new GravityModule(
            collisionCheckModule,
            _playerStaticData.GravityScale,
            _playerStaticData.MaxFallSpeed));

        public void BuildGroundSnap(ICollisionCheck collisionCheckModule) => _player.AddModule(new GroundSnapModule(
            collisionCheckModule,
            _playerStaticData.GroundCheckData));

        public void BuildHorizontalMovement(ICollisionCheck collisionCheckModule) => _player.AddModule(new PlayerHorizontalMovementModule(
            collisionCheckModule,
            _inputService,
            _playerStaticData.HorizontalMovementData));

        public void BuildJump(ICollisionCheck collisionCheckModule)
        {
            JumpModule jumpModule = new JumpModule(
                collisionCheckModule,
                _inputService,
                _playerStaticData.JumpData,
                _playerStaticData.SoundData);
            
            // Only the jump module gets an Initialize call, and it is made before the module is
            // attached.
            jumpModule.Initialize();
            _player.AddModule(jumpModule);
        }

        /// <summary>
        /// Returns the player even when no modules were built.
        /// </summary>
        public CharacterMovement2D GetResult() => _player;
    }
}
