/*
 * Per-mode cooldown, in seconds of frame time, and the range that damage is rolled from.
 */
using System;
using UnityEngine;

namespace Source.Data
{
    [Serializable]
    public struct AttackModeData
    {
        [Min(0)] public float Cooldown;
        [Min(0)] public float MinDamage;
        [Min(0)] public float MaxDamage;
    }
}
