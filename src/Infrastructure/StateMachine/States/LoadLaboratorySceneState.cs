/*
 * Loads the laboratory scene behind the curtain, builds the playable world in it, and then hands
 * control to GameLoopState. Enter shows the curtain and starts an async load that is not awaited;
 * Exit cancels that load through a cancellation source that each run creates and disposes itself.
 * After the scene load, static data is read from the asset provider and pushed into services. The
 * player is then assembled through the movement-modules builder and director, and its attack
 * modes, camera and HUD are set up. Finally the curtain fades out before the state switch.
 */
using System;
using System.Threading;
using Cysharp.Threading.Tasks;
using Source.Components.Character;
using Source.Components.Combat.AttackModes.Contracts;
using Source.Components.Player;
using Source.Components.Ui;
using Source.Infrastructure.StateMachine.Contracts;
using Source.Infrastructure.StateMachine.States.Contracts;
using Source.Services.AssetsManagement.Constants;
using Source.Services.AssetsManagement.Contracts;
using Source.Services.AttackModes.Contracts;
using Source.Services.Factories.Contracts;
using Source.Services.Factories.Movement.Contracts;
using Source.Services.Physics.Contracts;
using Source.Services.SceneManagement.Constants;
using Source.Services.SceneManagement.Contracts;
using Source.Services.Spawners.Contracts;
using Source.StaticData;
using UnityEngine;

namespace Source.Infrastructure.StateMachine.States
{
    public class LoadLaboratorySceneState : IGameState
    {
        private readonly IGameStateMachine _gameStateMachine;
        private readonly Curtain _curtain;
        private readonly ISceneLoader _sceneLoader;
        private readonly IAssetsProvider _assetsProvider;
        private readonly IPlayerMovementModulesBuilder _playerMovementModulesBuilder;
        private readonly IMovementModulesDirector _movementModulesDirector;
        private readonly ICameraFactory _cameraFactory;
        private readonly IUiFactory _uiFactory;
        private readonly IAttackModesService _attackModesService;
        private readonly IAttackModesFactory _attackModesFactory;
        private readonly IOverlapCheckService _overlapCheckService;
        private readonly ILaserProjectileSpawner _laserProjectileSpawner;
        private readonly IEnemyStaticDataService _enemyStaticDataService;

        /// <summary>
        /// Source of the run in progress, or null when no run is active; Exit cancels through it.
        /// </summary>
        private CancellationTokenSource _cts;
        
        public LoadLaboratorySceneState(
            IGameStateMachine gameStateMachine,
            Curtain curtain,
            ISceneLoader sceneLoader,
            IAssetsProvider assetsProvider,
            IPlayerMovementModulesBuilder playerMovementModulesBuilder,
            IMovementModulesDirector movementModulesDirector,
            ICameraFactory cameraFactory,
            IUiFactory uiFactory,
            IAttackModesService attackModesService,
            IAttackModesFactory attackModesFactory,
            IOverlapCheckService overlapCheckService,
            ILaserProjectileSpawner laserProjectileSpawner,
            IEnemyStaticDataService enemyStaticDataService)
        {
            _gameStateMachine = gameStateMachine ?? throw new ArgumentNullException(nameof(gameStateMachine));
            _curtain = curtain ?? throw new ArgumentNullException(nameof(curtain));
            _sceneLoader = sceneLoader ?? throw new ArgumentNullException(nameof(sceneLoader));
            _assetsProvider = assetsProvider ?? throw new ArgumentNullException(nameof(assetsProvider));
            _playerMovementModulesBuilder = playerMovementModulesBuilder ?? throw new ArgumentNullException(nameof(playerMovementModulesBuilder));
            _movementModulesDirector = movementModulesDirector ?? throw new ArgumentNullException(nameof(movementModulesDirector));
            _cameraFactory = cameraFactory ?? throw new ArgumentNullException(nameof(cameraFactory));
            _uiFactory = uiFactory ?? throw new ArgumentNullException(nameof(uiFactory));
            _attackModesService = attackModesService ?? throw new ArgumentNullException(nameof(attackModesService));
            _attackModesFactory = attackModesFactory ?? throw new ArgumentNullException(nameof(attackModesFactory));
            _overlapCheckService = overlapCheckService ?? throw new ArgumentNullException(nameof(overlapCheckService));
            _laserProjectileSpawner = laserProjectileSpawner ?? throw new ArgumentNullException(nameof(laserProjectileSpawner));
            _enemyStaticDataService = enemyStaticDataService ?? throw new ArgumentNullException(nameof(enemyStaticDataService));
        }
        
        public void Enter()
        {
            _curtain.Show();

            // Forget starts the load without awaiting it, so Enter returns before the scene is
            // loaded.
            LoadScene().Forget();
        }

        public void Exit()
        {
            // Cancels the current run, if any; that run's finally block disposes the source
            // afterwards.
            _cts?.Cancel();
        }
        
        private async UniTaskVoid LoadScene()
        {
            // Kept locally: a re-entry may replace _cts before this run unwinds.
            CancellationTokenSource cts = _cts = new CancellationTokenSource();
            var token = cts.Token;

            try
            {
                // InitializeWorldAsync runs only after LoadAsync completes; an
                // OperationCanceledException from either call lands in the catch below and skips
                // the remaining steps.
                await _sceneLoader.LoadAsync(SceneNames.Laboratory, token);
                await InitializeWorldAsync(token);
            }
            catch (OperationCanceledException)
            {
                // Swallow
            }
            finally
            {
                // Cleared so a later Exit does not cancel a disposed source; a newer run's source
                // stays.
                cts.Dispose();
                if (_cts == cts)
                    _cts = null;
            }
        }

        private async UniTask InitializeWorldAsync(CancellationToken cancellationToken)
        {
            // The player data feeds overlap checks, movement, attack modes, the attacker cooldown
            // and the HUD.
            var playerStaticData = _assetsProvider.Load<PlayerStaticData>(StaticDataPaths.Player);
            var hudStaticData = _assetsProvider.Load<HudStaticData>(StaticDataPaths.Hud);
            var laserProjectileSpawnerStaticData = _assetsProvider.Load<LaserProjectileSpawnerStaticData>(StaticDataPaths.LaserProjectileSpawner);
            
            // Both services are configured here, before the player and its attack modes are built.
            _overlapCheckService.Initialize(playerStaticData.MaxTargetsPerAttack);
            _laserProjectileSpawner.Initialize(laserProjectileSpawnerStaticData);
            
            // The builder receives the player data before the director's Construct runs, and the
            // built player is read with GetResult only afterwards.
            _playerMovementModulesBuilder.Initialize(playerStaticData);
            _movementModulesDirector.Construct();
            var player = _playerMovementModulesBuilder.GetResult();
            // CharacterTransform, PlayerAttacker and PlayerHealth are all read as components of
            // the built player object.
            var characterTransform = player.GetComponent<CharacterTransform>();

            // Melee comes first and ranged second; the attack modes service receives them in this
            // array order.
            IAttackMode[] attackModes =
            {
                _attackModesFactory.CreateMelee(characterTransform, playerStaticData),
                _attackModesFactory.CreateRanged(characterTransform, playerStaticData)
            };
            _attackModesService.Initialize(attackModes);
            
            var playerAttacker = player.GetComponent<PlayerAttacker>();
            // The cooldown between attack-mode switches comes from the player static data.
            playerAttacker.Initialize(playerStaticData.AttackModeChangingCooldown);
            
            // The camera is given the player's transform.
            _cameraFactory.Create(player.transform);
            
            var playerHealth = player.GetComponent<PlayerHealth>();
            
            ConstructUi(playerHealth, playerStaticData, hudStaticData);
            
            _enemyStaticDataService.Initialize();
            
            // Hide starts the fade-out, and the delay waits a quarter of its duration (0.25 s for
            // a 1 s fade) before switching state. If Exit runs during that wait, the delay is
            // cancelled and the switch is skipped.
            _curtain.Hide();
            await UniTask.Delay(TimeSpan.FromSeconds(_curtain.FadingChangeDuration * 0.25f), 
                cancellationToken: cancellationToken);
            
            // When this state was entered through the machine, this call first runs this state's
            // Exit, which cancels a token no longer in use; the finally block in LoadScene then
            // disposes the source.
            _gameStateMachine.Enter<GameLoopState>();
        }

        /// <summary>
        /// Creates the UI root first, then the HUD with that root, wired to the player's health and
        /// both static data sets.
        /// </summary>
        private void ConstructUi(PlayerHealth playerHealth, PlayerStaticData playerStaticData, HudStaticData hudStaticData)
        {
            var uiRoot = _uiFactory.CreateUiRoot();
            _uiFactory.CreateHud(uiRoot, playerHealth, playerStaticData, hudStaticData);
        }
    }
}
