/*
 * Configures the VContainer root scope. It registers the bootstrapper as the entry point, the game
 * state machine, a curtain instantiated from a serialized prefab and kept across scene loads, and
 * the services and factories the game uses. Every registration here is a singleton, so each
 * interface resolves to one shared instance for the lifetime of the scope. GameStateMachine pulls
 * its states' dependencies from this resolver in its constructor, so any service a state needs
 * must be registered here.
 */
using Source.Components.Ui;
using Source.Data;
using Source.Infrastructure.StateMachine;
using Source.Infrastructure.StateMachine.Contracts;
using Source.Services.AssetsManagement;
using Source.Services.AssetsManagement.Constants;
using Source.Services.AssetsManagement.Contracts;
using Source.Services.AttackModes;
using Source.Services.AttackModes.Contracts;
using Source.Services.Factories;
using Source.Services.Factories.Contracts;
using Source.Services.Factories.Movement;
using Source.Services.Factories.Movement.Contracts;
using Source.Services.Input;
using Source.Services.Input.Contracts;
using Source.Services.Physics;
using Source.Services.Physics.Contracts;
using Source.Services.Random;
using Source.Services.Random.Contracts;
using Source.Services.SceneManagement;
using Source.Services.SceneManagement.Contracts;
using Source.Services.Spawners;
using Source.Services.Spawners.Contracts;
using UnityEngine;
using UnityEngine.SceneManagement;
using VContainer;
using VContainer.Unity;

namespace Source.Infrastructure.LifetimeScopes
{
    public class GameLifetimeScope : LifetimeScope
    {
        /// <summary>
        /// Prefab assigned in the inspector; Configure registers a new instance created from it
        /// rather than this asset itself.
        /// </summary>
        [SerializeField] private Curtain _curtain;
        
        protected override void Configure(IContainerBuilder builder)
        {
            // RegisterEntryPoint makes VContainer call Bootstrapper.Initialize after the container
            // is built.
            builder.RegisterEntryPoint<Bootstrapper>(Lifetime.Singleton);

            builder.Register<IGameStateMachine, GameStateMachine>(Lifetime.Singleton);
            
            // DontDestroyOnLoad keeps the single curtain alive when scene loads replace the active
            // scene, so the loading states can fade over each transition.
            builder.RegisterComponentInNewPrefab(_curtain, Lifetime.Singleton)
                .DontDestroyOnLoad();

            RegisterServices(builder);
        }

        private void RegisterServices(IContainerBuilder builder)
        {
            builder.Register<IInputService, InputService>(Lifetime.Singleton);
            // The name is read once, when Configure runs, from whichever scene is active at that
            // moment, and is passed to ActiveScene's constructor by the parameter name "name".
            builder.Register<IActiveScene, ActiveScene>(Lifetime.Singleton)
                .WithParameter("name", SceneManager.GetActiveScene().name);
            builder.Register<ISceneLoader, SceneLoader>(Lifetime.Singleton);
            builder.Register<IRandomService, UnityRandomService>(Lifetime.Singleton);
            builder.Register<IOverlapCheckService, OverlapCheckService>(Lifetime.Singleton);
            builder.Register<IAssetsProvider, AssetsProvider>(Lifetime.Singleton);
            builder.Register<IEnemyStaticDataService, EnemyStaticDataService>(Lifetime.Singleton);

            builder.Register<IMainMenuFactory, MainMenuFactory>(Lifetime.Singleton);
            builder.Register<IPlayerFactory, PlayerFactory>(Lifetime.Singleton);
            // Registered under the MovementModulesSet.Player key, and GameStateMachine resolves it
            // with that same key.
            builder.Register<IPlayerMovementModulesBuilder, PlayerMovementModulesBuilder>(Lifetime.Singleton)
                .Keyed(MovementModulesSet.Player);
            builder.Register<IMovementModulesDirector, MovementModulesDirector>(Lifetime.Singleton);
            builder.Register<ICameraFactory, CameraFactory>(Lifetime.Singleton);
            builder.Register<IUiFactory, UiFactory>(Lifetime.Singleton);
            builder.Register<IAttackModesFactory, AttackModesFactory>(Lifetime.Singleton);
            builder.Register<IAttackModesService, AttackModesService>(Lifetime.Singleton);
            builder.Register<ILaserProjectileFactory, LaserProjectileFactory>(Lifetime.Singleton);
            builder.Register<ILaserProjectileSpawner, LaserProjectileSpawner>(Lifetime.Singleton);
            builder.Register<IEnemyFactory, EnemyFactory>(Lifetime.Singleton);
        }
    }
}
