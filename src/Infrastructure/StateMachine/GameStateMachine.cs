/*
 * Holds one instance of each game state and switches between them by type. All states are built
 * eagerly in the constructor, with their dependencies pulled from the resolver. Enter exits the
 * current state before entering the new one, so only one state is current at a time, and Dispose
 * exits whichever state is current. LoadLaboratorySceneState receives the machine itself so it can
 * move on to GameLoopState once its loading finishes.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Source.Components.Ui;
using Source.Data;
using Source.Infrastructure.StateMachine.Contracts;
using Source.Infrastructure.StateMachine.States;
using Source.Infrastructure.StateMachine.States.Contracts;
using Source.Services.AssetsManagement.Constants;
using Source.Services.AssetsManagement.Contracts;
using Source.Services.AttackModes.Contracts;
using Source.Services.Factories.Contracts;
using Source.Services.Factories.Movement.Contracts;
using Source.Services.Input.Contracts;
using Source.Services.Physics.Contracts;
using Source.Services.SceneManagement.Contracts;
using Source.Services.Spawners.Contracts;
using VContainer;

namespace Source.Infrastructure.StateMachine
{
    public class GameStateMachine : IGameStateMachine
    {
        /// <summary>
        /// Keyed by concrete state type; Enter looks a state up by its type argument, so a type
        /// missing here makes the indexer throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<Type, IGameState> _states;
        /// <summary>
        /// Null until the first Enter, which is why Exit is called with the null-conditional
        /// operator.
        /// </summary>
        private IGameState _currentState;

        [UsedImplicitly(ImplicitUseKindFlags.InstantiatedNoFixedConstructorSignature)]
        public GameStateMachine(IObjectResolver objectResolver)
        {
            // States are created at construction, so every service they take must already be
            // resolvable at that point. Passing this hands the still-constructing machine to
            // LoadLaboratorySceneState, whose constructor only stores it.
            _states = new Dictionary<Type, IGameState>
            {
                [typeof(LoadMainMenuState)] = new LoadMainMenuState(
                    objectResolver.Resolve<ISceneLoader>(),
                    objectResolver.Resolve<Curtain>(),
                    objectResolver.Resolve<IMainMenuFactory>()),
                
                [typeof(LoadLaboratorySceneState)] = new LoadLaboratorySceneState(
                    this,
                    objectResolver.Resolve<Curtain>(),
                    objectResolver.Resolve<ISceneLoader>(),
                    objectResolver.Resolve<IAssetsProvider>(),
                    objectResolver.Resolve<IPlayerMovementModulesBuilder>(MovementModulesSet.Player),
                    objectResolver.Resolve<IMovementModulesDirector>(),
                    objectResolver.Resolve<ICameraFactory>(),
                    objectResolver.Resolve<IUiFactory>(),
                    objectResolver.Resolve<IAttackModesService>(),
                    objectResolver.Resolve<IAttackModesFactory>(),
                    objectResolver.Resolve<IOverlapCheckService>(),
                    objectResolver.Resolve<ILaserProjectileSpawner>(),
                    objectResolver.Resolve<IEnemyStaticDataService>()),
                
                [typeof(GameLoopState)] = new GameLoopState(
                    objectResolver.Resolve<IInputService>())
            };
        }

        public void Dispose()
        {
            _currentState?.Exit();
        }

        public void Enter<TState>() 
            where TState : IGameState
        {
            // The lookup happens before the current state exits, so an unknown type throws while
            // the current state keeps running.
            var state = _states[typeof(TState)];
            _currentState?.Exit();
            _currentState = state;
            // Re-entering the current type calls Exit and then Enter on the same instance.
            _currentState.Enter();
        }
    }
}
