/*
 * Editor-made asset describing one enemy type. EnemyStaticDataService loads all of these assets
 * and keys them by Type, so each Type must be unique.
 */
using UnityEngine;
using Source.Data;

namespace Source.StaticData
{
    [CreateAssetMenu(
        fileName = "EnemyStaticData",
        menuName = "StaticData/Enemy")]
    public class EnemyStaticData : ScriptableObject
    {
        public MonsterType Type;
        public Sprite Sprite;
        
        /// <summary>
        /// Hidden from the Inspector but still serialized.
        /// </summary>
        [HideInInspector] public int SpawnPointTagIndex;
        public Vector2 SpawnPosition;
        public Vector2 ColliderSize;
        /// <summary>
        /// Min clamps Inspector edits at 0.
        /// </summary>
        [Min(0f)] public float InitialHealth;
        
        public CollisionCheckData GroundCheckData;
        public CollisionCheckData CeilingCheckData;
        [Min(0f)] public float GravityScale;
        [Min(0f)] public float MaxFallSpeed;
    }
}
