/*
 * Acts as the container's entry point. Once the container is built, Initialize resolves the game
 * state machine and the curtain, initializes the curtain, and then hands control to the main-menu
 * loading state.
 */
using System;
using JetBrains.Annotations;
using Source.Components.Ui;
using Source.Infrastructure.StateMachine.Contracts;
using Source.Infrastructure.StateMachine.States;
using Source.Services.SceneManagement.Contracts;
using VContainer;
using VContainer.Unity;

namespace Source.Infrastructure
{
    public class Bootstrapper : IInitializable
    {
        private readonly IObjectResolver _objectResolver;

        [UsedImplicitly(ImplicitUseKindFlags.InstantiatedNoFixedConstructorSignature)]
        public Bootstrapper(IObjectResolver objectResolver)
        {
            _objectResolver = objectResolver ?? throw new ArgumentNullException(nameof(objectResolver));
        }
        
        public void Initialize()
        {
            var gameStateMachine = _objectResolver.Resolve<IGameStateMachine>();
            var sceneLoader = _objectResolver.Resolve<ISceneLoader>();
            var curtain = _objectResolver.Resolve<Curtain>();
            
            // The curtain is initialized before the first state is entered, because
            // LoadMainMenuState calls Show on it as soon as it is entered.
            curtain.Initialize();
            
            gameStateMachine.Enter<LoadMainMenuState>();
        }
    }
}
