/*
 * Builds the UI. CreateUiRoot spawns the root prefab and returns its Canvas, and CreateHud places
 * the HUD prefab under that canvas and connects its health bar to the player's health.
 * CreateUiRoot must run first, because CreateHud needs the canvas it returns.
 */
using System;
using JetBrains.Annotations;
using Source.Components.Player;
using Source.Components.Player.Hud;
using Source.Services.AssetsManagement.Constants;
using Source.Services.AssetsManagement.Contracts;
using Source.Services.Factories.Contracts;
using Source.StaticData;
using UnityEngine;
using VContainer;
using VContainer.Unity;

namespace Source.Services.Factories
{
    public class UiFactory : IUiFactory
    {
        private readonly IObjectResolver _objectResolver;
        private readonly IAssetsProvider _assetsProvider;

        [UsedImplicitly]
        public UiFactory(IObjectResolver objectResolver)
        {
            _objectResolver = objectResolver ?? throw new ArgumentNullException(nameof(objectResolver));
            _assetsProvider = objectResolver.Resolve<IAssetsProvider>();
        }

        public Canvas CreateUiRoot()
        {
            GameObject prefab = _assetsProvider.Load<GameObject>(PrefabsPaths.UiRoot);
            // Returns null if neither the root prefab nor its children have a Canvas.
            return _objectResolver
                .Instantiate(prefab)
                .GetComponentInChildren<Canvas>();
        }

        public void CreateHud(Canvas canvas, PlayerHealth playerHealth, PlayerStaticData playerStaticData, HudStaticData hudStaticData)
        {
            GameObject prefab = _assetsProvider.Load<GameObject>(PrefabsPaths.Hud);
            PlayerHealthBar bar = _objectResolver
                .Instantiate(prefab, canvas.transform)
                .GetComponentInChildren<PlayerHealthBar>();
             
            // The bar receives the same HealthStates sprites that PlayerFactory uses to set player
            // health, plus the fade duration from the HUD data.
            bar.Initialize(playerHealth, playerStaticData.HealthStates, hudStaticData.HealthBarFadingDuration);
        }
    }
}
