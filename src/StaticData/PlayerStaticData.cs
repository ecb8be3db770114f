/*
 * Asset with the player's spawn point, movement, attack and health settings, read by the player
 * factory, the movement builder, the attack-mode factory and the UI factory.
 */
using UnityEngine;
using Source.Data;

namespace Source.StaticData
{
    [CreateAssetMenu(
        fileName = "PlayerStaticData",
        menuName = "StaticData/Player")]
    public class PlayerStaticData : ScriptableObject
    {
        [HideInInspector] public int SpawnPointTagIndex;
        public Vector2 SpawnPosition;
        public CollisionCheckData GroundCheckData;
        public CollisionCheckData CeilingCheckData;
        [Min(0f)] public float GravityScale;
        [Min(0f)] public float MaxFallSpeed;
        public HorizontalMovementData HorizontalMovementData;
        public JumpData JumpData;
        public SoundData SoundData;
        /// <summary>
        /// Its length sets the player's health, and the same array goes to the HUD health bar.
        /// </summary>
        public Sprite[] HealthStates;
        public Vector2 LaserProjectilesSpawnOffset;
        public AttackModeData RangeModeData;
        public AttackModeData MeleeModeData;
        public OverlapCheckData TargetCheckData;
        [Min(1f)] public int MaxTargetsPerAttack;
        [Min(0f)] public float AttackModeChangingCooldown;

        /// <summary>
        /// Runs in the editor when values change and lowers MinDamage to MaxDamage when it is
        /// larger: Min 12 and Max 8 become Min 8 and Max 8, so MinDamage ends no greater than
        /// MaxDamage.
        /// </summary>
        private void OnValidate()
        {
            if (RangeModeData.MinDamage > RangeModeData.MaxDamage)
                RangeModeData.MinDamage = RangeModeData.MaxDamage;
            
            if (MeleeModeData.MinDamage > MeleeModeData.MaxDamage)
                MeleeModeData.MinDamage = MeleeModeData.MaxDamage;
        }
    }
}
