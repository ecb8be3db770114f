/*
 * Sets a character's horizontal velocity from the input service's horizontal axis. While input is
 * active, speed moves toward the input direction; otherwise it decelerates toward zero without
 * overshooting. Ground state from the collision check selects the ground rates or the rates scaled
 * by the air multipliers. Only Velocity.x of the given CharacterMovement2D is read and written,
 * and OnPostUpdate and Dispose do nothing.
 */
using System;
using Platformer2DPackage;
using Platformer2DPackage.Contracts;
using Source.Components.Constants;
using Source.MovementModules.Contracts;
using Source.Data;
using Source.Services.Input.Contracts;
using UnityEngine;

namespace Source.MovementModules
{
    public class PlayerHorizontalMovementModule : ICharacterMovementModule
    {
        private readonly ICollisionCheck _collisionCheck;
        private readonly IInputService _inputService;
        private readonly HorizontalMovementData _movementData;

        public PlayerHorizontalMovementModule(
            ICollisionCheck collisionCheck,
            IInputService inputService,
            HorizontalMovementData movementData)
        {
            _collisionCheck = collisionCheck ?? throw new ArgumentNullException(nameof(collisionCheck));
            _inputService = inputService ?? throw new ArgumentNullException(nameof(inputService));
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
            var horizontalInput = _inputService.GetHorizontalInput();
            // Input within the threshold counts as none, so small stick drift still lets the
            // character decelerate.
            var isInputActive = Mathf.Abs(horizontalInput) > CharacterConstants.VelocityThreshold;
            var isGrounded = _collisionCheck.IsGrounded;
            var currentSpeedNotExceedingMaxSpeed = Mathf.Abs(currentSpeed) <= maxSpeed;

            var acc = isGrounded ? acceleration : acceleration * _movementData.AirAccelerationMultiplier;
            // Acceleration happens when input is active and either speed is within MaxSpeed or the
            // input opposes the current motion. Pushing in the same direction while already above
            // MaxSpeed falls to the deceleration branch instead, which bleeds speed off.
            if (isInputActive &&
                (currentSpeedNotExceedingMaxSpeed ||
                 Mathf.Sign(currentSpeed) != Mathf.Sign(horizontalInput)))
            {
                currentSpeed += horizontalInput * acc * deltaTime;

                // The clamp applies only when speed started within the limit. Example: max 10,
                // speed 9.8, input 1, acceleration 20 and dt 0.02 give 10.2, clamped to 10. When
                // reversing from above the limit there is no clamp.
                if (currentSpeedNotExceedingMaxSpeed)
                    currentSpeed = Mathf.Clamp(currentSpeed, -maxSpeed, maxSpeed);
            }
            else
            {
                // Deceleration for this frame. Example: rate 30 and dt 0.02 give 0.6, so speed 0.5
                // snaps to 0 and speed 2 becomes 1.4; speed never crosses zero.
                var distDec = (isGrounded ? deceleration : deceleration * _movementData.AirDecelerationMultiplier) * deltaTime;

                if (Mathf.Abs(currentSpeed) <= distDec)
                    currentSpeed = 0f;
                else
                    currentSpeed -= Mathf.Sign(currentSpeed) * distDec;
            }

            movement2D.Velocity.x = currentSpeed;
        }

        public void OnPostUpdate(CharacterMovement2D movement2D, float deltaTime)
        {
        }
    }
}
