/*
 * Per-laser settings: layers to pass through, launch speed and seconds before expiry.
 */
using System;
using UnityEngine;

namespace Source.Data
{
    [Serializable]
    public struct LaserProjectileData
    {
        public LayerMask IgnoreLayerMask;
        [Min(0)]
        public float Speed;
        [Min(0)]
        public float LifeDuration;
    }
}
