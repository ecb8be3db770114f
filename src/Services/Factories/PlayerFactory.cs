/*
 * Spawns the player prefab at the scene root, at the spawn position from its static data. It then
 * initializes the player's movement and sets its health from the number of health sprites.
 */
using System;
using JetBrains.Annotations;
using Platformer2DPackage;
using Source.Components.Player;
using Source.Services.AssetsManagement.Constants;
using Source.Services.AssetsManagement.Contracts;
using Source.Services.Factories.Contracts;
using Source.StaticData;
using UnityEngine;
using VContainer;
using VContainer.Unity;

namespace Source.Services.Factories
{
    public class PlayerFactory : IPlayerFactory
    {
        private readonly IObjectResolver _objectResolver;
        private readonly IAssetsProvider _assetsProvider;

        [UsedImplicitly]
        public PlayerFactory(IObjectResolver objectResolver)
        {
            _objectResolver = objectResolver ?? throw new ArgumentNullException(nameof(objectResolver));
            _assetsProvider = objectResolver.Resolve<IAssetsProvider>();
        }

        public CharacterMovement2D Create(PlayerStaticData staticData)
        {
            CharacterMovement2D prefab = _assetsProvider.Load<CharacterMovement2D>(PrefabsPaths.Player);
            // The null parent keeps the player at the hierarchy root, and the resolver injects
            // into its components.
            CharacterMovement2D player = _objectResolver.Instantiate(prefab, staticData.SpawnPosition, Quaternion.identity, null);
            
            player.Initialize();
            // Health equals the count of HealthStates sprites: three sprites give a health of 3,
            // and an empty array gives 0.
            player.GetComponent<PlayerHealth>().Initialize(staticData.HealthStates.Length);
            
            return player;
        }
    }
}
