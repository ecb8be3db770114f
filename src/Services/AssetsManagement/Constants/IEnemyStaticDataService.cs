/*
 * Enemy static-data lookup keyed by MonsterType, plus constant asset paths for prefabs and static
 * data.
 */
using Source.Data;
using Source.StaticData;

namespace Source.Services.AssetsManagement.Constants
{
    public interface IEnemyStaticDataService
    {
        void Initialize();
        
        EnemyStaticData GetForMonster(MonsterType type);
    }
    
    /// <summary>
    /// Prefab paths grouped by UI, player, combat and enemy folders, without file extensions.
    /// </summary>
    public static class PrefabsPaths
    {
        public const string MainMenu = "Prefabs/UI/MainMenu";
        public const string Player = "Prefabs/Player/Player";
        public const string PlayerCamera = "Prefabs/Player/PlayerCamera";
        public const string UiRoot = "Prefabs/UI/UiRoot";
        public const string Hud = "Prefabs/UI/Hud";
        public const string PauseMenu = "Prefabs/UI/PauseMenu";
        public const string SettingsMenu = "Prefabs/UI/SettingsMenu";
        public const string GameOverScreen = "Prefabs/UI/GameOverScreen";
        public const string LaserProjectile = "Prefabs/Combat/LaserProjectile";
        public const string Enemy = "Prefabs/Enemies/Enemy";
    }

    public static class StaticDataPaths
    {
        public const string Player = "StaticData/PlayerStaticData";
        public const string Hud = "StaticData/HudStaticData";
        public const string LaserProjectileSpawner = "StaticData/LaserProjectileSpawnerStaticData";
        /// <summary>
        /// Unlike the other entries, this is a folder prefix ending in a slash, not a single asset
        /// path.
        /// </summary>
        public const string Enemy = "StaticData/";
    }
}
