/*
 * Answers ground and ceiling queries for other movement modules through ICollisionCheck. OnUpdate
 * recomputes the IsGrounded and IsHitCeiling flags and the last ground hit from the character's
 * current position. GravityModule, GroundSnapModule and JumpModule read these values through that
 * interface.
 */
using Platformer2DPackage;
using Platformer2DPackage.Contracts;
using Source.Data;
using Source.MovementModules.Contracts;
using UnityEngine;

namespace Source.MovementModules
{
    /// <summary>
    /// Box-casts down for ground and up for a ceiling on every update. It runs first, so the
    /// modules after it read this frame's flags.
    /// </summary>
    public class CollisionCheckModule : ICharacterMovementModule, ICollisionCheck
    {
        private readonly CollisionCheckData _groundCheckData;
        private readonly CollisionCheckData _ceilingCheckData;
        /// <summary>
        /// A one-slot buffer: each cast reports at most one hit and allocates no new array.
        /// </summary>
        private readonly RaycastHit2D[] _hits = new RaycastHit2D[1];

        public CollisionCheckModule(in CollisionCheckData groundCheckData, in CollisionCheckData ceilingCheckData)
        {
            _groundCheckData = groundCheckData;
            _ceilingCheckData = ceilingCheckData;
        }

        public bool IsGrounded { get; private set; }
        public bool IsHitCeiling { get; private set; }
        public RaycastHit2D LastGroundHit { get; private set; }

        public void Dispose()
        {
        }

        public void OnUpdate(CharacterMovement2D movement2D, float deltaTime)
        {
            IsGrounded = Cast(movement2D.Position, _groundCheckData, Vector2.down, out RaycastHit2D groundHit);
            LastGroundHit = groundHit;
            // Only the flag matters for the ceiling, so the hit itself is discarded.
            IsHitCeiling = Cast(movement2D.Position, _ceilingCheckData, Vector2.up, out _);
        }

        public void OnPostUpdate(CharacterMovement2D movement2D, float deltaTime)
        {
        }

        private bool Cast(Vector2 position, in CollisionCheckData data, Vector2 direction, out RaycastHit2D hit)
        {
            // With an angle of 0 the box stays axis-aligned. It is centred at position plus Offset
            // and swept CastDistance along the direction, and only colliders passing ContactFilter
            // count.
            int count = Physics2D.BoxCast(position + data.Offset, data.CheckSize, 0f, direction,
                data.ContactFilter, _hits, data.CastDistance);

            // With no hit, the out value is a default hit. LastGroundHit is only meaningful while
            // IsGrounded is true.
            hit = count > 0 ? _hits[0] : default;
            return count > 0;
        }
    }
}
