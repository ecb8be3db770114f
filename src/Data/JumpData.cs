/*
 * Jump force, coyote and buffer times, and a cutoff kept within 0–1.
 */
using System;
using UnityEngine;

namespace Source.Data
{
    [Serializable]
    public struct JumpData
    {
        [Min(0)] public float JumpForce;
        [Min(0)] public float CoyoteTime;
        [Min(0)] public float JumpBufferTime;
        [Range(0, 1)] public float VariableJumpCutoff;
    }
}
