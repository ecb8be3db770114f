/*
 * Loads every EnemyStaticData asset under StaticDataPaths.Enemy once and serves it by MonsterType.
 * Initialize must run before GetForMonster, since the map stays null until then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Source.Data;
using Source.Services.AssetsManagement.Constants;
using Source.Services.AssetsManagement.Contracts;
using Source.StaticData;

namespace Source.Services.AssetsManagement
{
    public class EnemyStaticDataService : IEnemyStaticDataService
    {
        private readonly IAssetsProvider _assetsProvider;
        private Dictionary<MonsterType, EnemyStaticData> _map;

        [UsedImplicitly]
        public EnemyStaticDataService(IAssetsProvider assetsProvider)
        {
            _assetsProvider = assetsProvider ?? throw new ArgumentNullException(nameof(assetsProvider));
        }

        public void Initialize()
        {
            // ToDictionary throws ArgumentException if two assets share a Type, so each
            // MonsterType may have only one asset.
            _map = _assetsProvider
                .LoadAll<EnemyStaticData>(StaticDataPaths.Enemy)
                .ToDictionary(key => key.Type, value => value);
        }

        /// <summary>
        /// Throws KeyNotFoundException for a type with no loaded asset.
        /// </summary>
        public EnemyStaticData GetForMonster(MonsterType type) => _map[type];
    }
}
