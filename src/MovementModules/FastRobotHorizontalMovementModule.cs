/*
 * Sets a character's horizontal velocity each frame using ground or air acceleration and
 * deceleration from HorizontalMovementData. It reads and writes only Velocity.x of the
 * CharacterMovement2D it is given, and takes ground state from the collision check. It uses the
 * same rules as the player module, but its horizontal input is the constant 0f instead of a value
 * from an input service.
 */
using System;
using Platformer2DPackage;
using Platformer2DPackage.Contracts;
using Source.Components.Constants;
using Source.MovementModules.Contracts;
using Source.Data;
using UnityEngine;

namespace Source.MovementModules
{
    public class FastRobotHorizontalMovementModule : ICharacterMovementModule
    {
        private readonly ICollisionCheck _collisionCheck;
        private readonly HorizontalMovementData _movementData;

        public FastRobotHorizontalMovementModule(
            ICollisionCheck collisionCheck,
            HorizontalMovementData movementData)
        {
            _collisionCheck = collisionCheck ?? throw new ArgumentNullException(nameof(collisionCheck));
            _movementData = movementData;
        }
        
        public void Dispose()
        {
        }

        public void OnUpdate(CharacterMovement2D movement2D, float deltaTime)
        {
            var maxSpeed = _movementData.MaxSpeed;
            var acceleration = _movementData.Acceleration;
            var deceleration = _movementData.Deceleration;
            var currentSpeed = movement2D.Velocity.x;
            var horizontalInput = 0f;
            var isInputActive = Mathf.Abs(horizontalInput) > CharacterConstants.VelocityThreshold;
            var isGrounded = _collisionCheck.IsGrounded;
            var currentSpeedNotExceedingMaxSpeed = Mathf.Abs(currentSpeed) <= maxSpeed;

            var acc = isGrounded ? acceleration : acceleration * _movementData.AirAccelerationMultiplier;
            // Accelerates only when input is active and either speed is within MaxSpeed or the
            // input points against the motion; otherwise the else branch slows speed toward zero.
            if (isInputActive &&
                (currentSpeedNotExceedingMaxSpeed ||
                 Mathf.Sign(currentSpeed) != Mathf.Sign(horizontalInput)))
            {
                currentSpeed += horizontalInput * acc * deltaTime;

                if (currentSpeedNotExceedingMaxSpeed)
                    currentSpeed = Mathf.Clamp(currentSpeed, -maxSpeed, maxSpeed);
            }
            else
            {
                // Example: deceleration 20, air multiplier 0.5 and dt 0.1 while airborne give 1,
                // so speed 3 becomes 2 and speed -0.8 snaps to 0 rather than crossing zero.
                var distDec = (isGrounded ? deceleration : deceleration * _movementData.AirDecelerationMultiplier) * deltaTime;

                if (Mathf.Abs(currentSpeed) <= distDec)
                    currentSpeed = 0f;
                else
                    currentSpeed -= Mathf.Sign(currentSpeed) * distDec;
            }

            // Only the x component is written; the vertical velocity is left to other modules.
            movement2D.Velocity.x = currentSpeed;
        }

        public void OnPostUpdate(CharacterMovement2D movement2D, float deltaTime)
        {
        }
    }
}
