/*
 * Box check offset, size and contact filter, with a cast distance of at least 0.01.
 */
using System;
using UnityEngine;

namespace Source.Data
{
    [Serializable]
    public struct CollisionCheckData
    {
        public Vector2 Offset;
        public Vector2 CheckSize;
        public ContactFilter2D ContactFilter;
        
        [Min(0.01f)] public float CastDistance;
    }
}
