/*
 * Box overlap query with a target cap; callers read only the first overlapCount entries of the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Source.Services.Physics.Contracts
{
    public interface IOverlapCheckService
    {
        void Initialize(int maxTargetsPerAttack);
        
        IReadOnlyList<Collider2D> Overlap(Vector2 position, Vector2 size,
            ContactFilter2D contactFilter, out int overlapCount);
    }
}
