/*
 * Finds colliders inside an unrotated box, using one buffer allocated once by Initialize and
 * reused by every Overlap call.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Source.Services.Physics.Contracts;
using UnityEngine;

namespace Source.Services.Physics
{
    [UsedImplicitly]
    public class OverlapCheckService : IOverlapCheckService
    {
        private Collider2D[] _colliders;
        
        public void Initialize(int maxTargetsPerAttack) => _colliders = new Collider2D[maxTargetsPerAttack];

        public IReadOnlyList<Collider2D> Overlap(Vector2 position, Vector2 size, ContactFilter2D contactFilter, out int overlapCount)
        {
            // Results stop at the buffer length: with room for 3 and 5 overlapping colliders, the
            // count is 3.
            overlapCount = UnityEngine.Physics2D.OverlapBox(position, size, 0f, contactFilter, _colliders);
            // The shared buffer is returned, and slots past overlapCount hold results from earlier
            // calls.
            return _colliders;
        }
    }
}
