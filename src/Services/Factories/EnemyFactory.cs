/*
 * Creates an enemy from the enemy prefab at the spawn position in its static data, groups all
 * enemies under one scene object, and sets its starting health.
 */
using System;
using JetBrains.Annotations;
using Platformer2DPackage;
using Source.Components.Combat;
using Source.Services.AssetsManagement.Constants;
using Source.Services.AssetsManagement.Contracts;
using Source.Services.Factories.Contracts;
using Source.StaticData;
using UnityEngine;
using VContainer;
using VContainer.Unity;

namespace Source.Services.Factories
{
    public class EnemyFactory : IEnemyFactory
    {
        private readonly IObjectResolver _objectResolver;
        private readonly IAssetsProvider _assetsProvider;
        private Transform _parent;

        [UsedImplicitly]
        public EnemyFactory(IObjectResolver objectResolver)
        {
            _objectResolver = objectResolver ?? throw new ArgumentNullException(nameof(objectResolver));
            _assetsProvider = objectResolver.Resolve<IAssetsProvider>();
        }

        public CharacterMovement2D Create(EnemyStaticData staticData)
        {
            CharacterMovement2D prefab = _assetsProvider.Load<CharacterMovement2D>(PrefabsPaths.Enemy);
            // Created on the first call and reused afterwards, so every enemy shares one "Enemies"
            // parent.
            _parent ??= new GameObject("Enemies").transform;

            // Instantiating through the resolver lets the container inject into the new enemy's
            // components.
            CharacterMovement2D enemy = _objectResolver.Instantiate(
                prefab,
                staticData.SpawnPosition,
                Quaternion.identity,
                _parent);

            // The movement component is initialized first, and then Health receives InitialHealth
            // from the static data.
            enemy.Initialize();
            enemy.GetComponent<Health>().Initialize(staticData.InitialHealth);
            
            return enemy;
        }
    }
}
