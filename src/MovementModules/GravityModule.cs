/*
 * Changes only the character's vertical speed, using the collision flags from ICollisionCheck as
 * read in OnUpdate. Position and horizontal speed are left to other modules.
 */
using System;
using Platformer2DPackage;
using Platformer2DPackage.Contracts;
using Source.MovementModules.Contracts;
using UnityEngine;

namespace Source.MovementModules
{
    /// <summary>
    /// Pulls an airborne character down by GravityScale units per second squared, never past
    /// MaxFallSpeed. A ceiling stops any upward speed.
    /// </summary>
    public class GravityModule : ICharacterMovementModule
    {
        private readonly ICollisionCheck _collisionCheck;
        private readonly float _gravityScale;
        private readonly float _maxFallSpeed;

        public GravityModule(ICollisionCheck collisionCheck, float gravityScale, float maxFallSpeed)
        {
            _collisionCheck = collisionCheck ?? throw new ArgumentNullException(nameof(collisionCheck));
            _gravityScale = gravityScale;
            _maxFallSpeed = maxFallSpeed;
        }

        public void Dispose()
        {
        }

        public void OnUpdate(CharacterMovement2D movement2D, float deltaTime)
        {
            // The ceiling test runs before the ground test, so a grounded character touching a
            // ceiling still loses its upward speed.
            if (_collisionCheck.IsHitCeiling && movement2D.Velocity.y > 0)
                movement2D.Velocity.y = 0f;

            if (_collisionCheck.IsGrounded)
                return;

            // Example: with GravityScale 30, deltaTime 0.02 and a speed of 5, the new speed is 5 -
            // 0.6 = 4.4. With MaxFallSpeed 10 and a speed of -9.8, the result -10.4 is clamped to
            // -10.
            movement2D.Velocity.y = Mathf.Max(movement2D.Velocity.y - _gravityScale * deltaTime, -_maxFallSpeed);
        }

        public void OnPostUpdate(CharacterMovement2D movement2D, float deltaTime)
        {
        }
    }
}
