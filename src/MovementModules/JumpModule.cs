/*
 * Turns jump input events into vertical speed. The event handlers only set flags and timers.
 * OnUpdate, once per movement step, decides whether a buffered press becomes a jump and whether a
 * release cuts the rise. Initialize must run for presses to be seen at all. Jump plays its sound
 * through SoundFXManager.instance, so that instance must exist by the first jump.
 */
using System;
using Platformer2DPackage;
using Platformer2DPackage.Contracts;
using Source.Data;
using Source.MovementModules.Contracts;
using Source.Services.Input.Contracts;

namespace Source.MovementModules
{
    /// <summary>
    /// Jumps with JumpForce on a press, which is kept for JumpBufferTime and still counts for
    /// CoyoteTime after leaving the ground. Releasing the button while rising scales the rise by
    /// VariableJumpCutoff. Initialize subscribes to input and Dispose lets go of it.
    /// </summary>
    public class JumpModule : ICharacterMovementModule
    {
        private readonly ICollisionCheck _collisionCheck;
        private readonly IInputService _inputService;
        private readonly JumpData _jumpData;
        private readonly SoundData _soundData;

        private float _coyoteTimer;
        private float _jumpBufferTimer;
        private bool _isJumpBuffered;
        private bool _isJumpReleased;
        private bool _isJumping;

        public JumpModule(ICollisionCheck collisionCheck, IInputService inputService, JumpData jumpData,
            SoundData soundData)
        {
            _collisionCheck = collisionCheck ?? throw new ArgumentNullException(nameof(collisionCheck));
            _inputService = inputService ?? throw new ArgumentNullException(nameof(inputService));
            _jumpData = jumpData;
            _soundData = soundData;
        }

        public void Initialize()
        {
            _inputService.JumpRequested += OnJumpRequested;
            _inputService.JumpReleased += OnJumpReleased;
        }

        public void Dispose()
        {
            _inputService.JumpRequested -= OnJumpRequested;
            _inputService.JumpReleased -= OnJumpReleased;
        }

        public void OnUpdate(CharacterMovement2D movement2D, float deltaTime)
        {
            // A rising character is not standing even while still touching the ground. This stops
            // the update right after a jump from resetting the coyote timer and clearing
            // _isJumping.
            bool isStanding = _collisionCheck.IsGrounded && movement2D.Velocity.y <= 0;

            if (isStanding)
            {
                _coyoteTimer = _jumpData.CoyoteTime;
                // Landing ends the jump, so a release after landing cuts nothing.
                _isJumping = false;
            }
            else
            {
                // Example: with CoyoteTime 0.1 and deltaTime 0.02, a press still jumps for about
                // four or five airborne updates after walking off an edge.
                _coyoteTimer -= deltaTime;
            }

            if (_isJumpBuffered)
            {
                // The buffer timer counts down only in updates where no jump is possible. With
                // JumpBufferTime 0.1, a press made in the air still jumps if the character lands
                // within about 0.1 s.
                if (isStanding || _coyoteTimer > 0)
                    Jump(movement2D);
                else if ((_jumpBufferTimer -= deltaTime) <= 0)
                    _isJumpBuffered = false;
            }

            if (_isJumpReleased)
            {
                // A press and release between two updates still gives a cut, short jump.
                if (_isJumping && movement2D.Velocity.y > 0)
                    movement2D.Velocity.y *= _jumpData.VariableJumpCutoff;
                // The release flag is cleared every update, cut or not. A release while grounded
                // is therefore discarded and cannot cut a later jump.
                _isJumpReleased = false;
            }
        }

        public void OnPostUpdate(CharacterMovement2D movement2D, float deltaTime)
        {
        }

        private void Jump(CharacterMovement2D movement2D)
        {
            movement2D.Velocity.y = _jumpData.JumpForce;
            // Zeroing the coyote timer stops a second press in the same airborne window from
            // jumping again.
            _coyoteTimer = 0f;
            _isJumpBuffered = false;
            _isJumping = true;
            SoundFXManager.instance.PlayFX(_soundData.jump, 1);
        }

        private void OnJumpRequested()
        {
            _isJumpBuffered = true;
            // Pressing again restarts the buffer window from the full JumpBufferTime.
            _jumpBufferTimer = _jumpData.JumpBufferTime;
        }

        private void OnJumpReleased() =>
            _isJumpReleased = true;
    }
}
