/*
 * Horizontal speed, acceleration and deceleration, plus air multipliers kept within 0–1 in the
 * Inspector.
 */
using System;
using UnityEngine;

namespace Source.Data
{
    [Serializable]
    public struct HorizontalMovementData
    {
        [Min(0)] public float MaxSpeed;
        [Min(0)] public float Acceleration;
        [Min(0)] public float Deceleration;

        [Range(0, 1)] public float AirAccelerationMultiplier;
        [Range(0, 1)] public float AirDecelerationMultiplier;
    }
}
