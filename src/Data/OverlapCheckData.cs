/*
 * Melee hit box offset (mirrored when facing left), size and filter.
 */
using System;
using UnityEngine;

namespace Source.Data
{
    [Serializable]
    public struct OverlapCheckData
    {
        public Vector2 Offset;
        public Vector2 CheckSize;
        public ContactFilter2D ContactFilter;
    }
}
