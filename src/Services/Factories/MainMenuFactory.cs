/*
 * Spawns the main menu prefab through the container and initializes the StartGameButton found in
 * it.
 */
using System;
using JetBrains.Annotations;
using Source.Components.Ui;
using Source.Services.AssetsManagement.Constants;
using Source.Services.AssetsManagement.Contracts;
using Source.Services.Factories.Contracts;
using UnityEngine;
using VContainer;
using VContainer.Unity;

namespace Source.Services.Factories
{
    public class MainMenuFactory : IMainMenuFactory
    {
        private readonly IObjectResolver _objectResolver;
        private readonly IAssetsProvider _assetsProvider;

        [UsedImplicitly]
        public MainMenuFactory(IObjectResolver objectResolver)
        {
            _objectResolver = objectResolver ?? throw new ArgumentNullException(nameof(objectResolver));
            _assetsProvider = objectResolver.Resolve<IAssetsProvider>();
        }

        public void Create()
        {
            GameObject prefab = _assetsProvider.Load<GameObject>(PrefabsPaths.MainMenu);
            // The button is searched for on the root and its children. A prefab without one leaves
            // button null, and Initialize then throws.
            StartGameButton button = _objectResolver
                .Instantiate(prefab)
                .GetComponentInChildren<StartGameButton>();
                
            // Initialize runs after Instantiate, so the container has already injected the
            // button's dependencies.
            button.Initialize();
        }
    }
}
