/*
 * Ground and ceiling contact state plus the latest ground raycast hit.
 */
using UnityEngine;

namespace Source.MovementModules.Contracts
{
    public interface ICollisionCheck
    {
        bool IsGrounded { get; }
        bool IsHitCeiling { get; }
        RaycastHit2D LastGroundHit { get; }
    }
}
