/*
 * Wraps the generated InputSystemActions and turns its player actions into plain C# events, plus a
 * horizontal axis that callers poll. Enable turns the actions on and subscribes the handlers,
 * Disable reverses both, and Dispose disables and then releases the actions.
 */
using System;
using Source.Services.Input.Contracts;
using JetBrains.Annotations;
using UnityEngine.InputSystem;

namespace Source.Services.Input
{
    public class InputService : IInputService, IDisposable
    {
        private readonly InputSystemActions _actions;

        [UsedImplicitly]
        public InputService() => _actions = new InputSystemActions();

        /// <summary>
        /// Raised in the jump action's performed phase. JumpReleased fires on canceled, when the
        /// button is let go.
        /// </summary>
        public event Action JumpRequested;
        public event Action JumpReleased;
        public event Action AttackPerformed;
        public event Action SwitchedMode;

        public void Dispose()
        {
            Disable();
            _actions.Dispose();
        }

        public void Enable()
        {
            // Each Enable adds one more subscription per handler, so two Enable calls without a
            // Disable between them raise each event twice per press.
            _actions.Enable();
            
            _actions.Player.Jump.performed += OnJumpStarted;
            _actions.Player.Jump.canceled += OnJumpCanceled;
            _actions.Player.Attack.performed += OnAttackPerformed;
            _actions.Player.SwitchMode.performed += OnSwitchModePerformed;
        }

        public void Disable()
        {
            // Removing a handler that was never added does nothing, so Disable before Enable does
            // not fail on these lines.
            _actions.Player.Jump.performed -= OnJumpStarted;
            _actions.Player.Jump.canceled -= OnJumpCanceled;
            _actions.Player.Attack.performed -= OnAttackPerformed;
            _actions.Player.SwitchMode.performed -= OnSwitchModePerformed;
            
            _actions.Disable();
        }

        /// <summary>
        /// Read on demand rather than raised as an event, and only the Move vector's x is used.
        /// </summary>
        public float GetHorizontalInput() => _actions.Player.Move.ReadValue<UnityEngine.Vector2>().x;
        /// <summary>
        /// The ?. skips the invocation when no one has subscribed.
        /// </summary>
        private void OnJumpStarted(InputAction.CallbackContext context) => JumpRequested?.Invoke();
        private void OnJumpCanceled(InputAction.CallbackContext context) => JumpReleased?.Invoke();
        private void OnAttackPerformed(InputAction.CallbackContext context) => AttackPerformed?.Invoke();
        private void OnSwitchModePerformed(InputAction.CallbackContext context) => SwitchedMode?.Invoke();
    }
}
