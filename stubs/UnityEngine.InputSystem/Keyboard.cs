// Stands in for Unity's Input System (UnityEngine.InputSystem): Keyboard.current, the host's keyboard, pressed by hand.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// Keys go by the control names of binding paths ("a", "leftArrow", "space"), in any case.
    /// Press and Release are stand-in only; each change is passed to the enabled actions.
    /// </summary>
    public sealed class Keyboard
    {
        private readonly HashSet<string> _held = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<InputAction> _actions = new List<InputAction>();

        static Keyboard() => Engine.Resetting += current.Reset;

        private Keyboard()
        {
        }

        public static Keyboard current { get; } = new Keyboard();

        /// <summary>
        /// Pressing a held key does nothing.
        /// </summary>
        public void Press(string key)
        {
            if (_held.Add(key ?? throw new ArgumentNullException(nameof(key))))
                Notify();
        }

        /// <summary>
        /// Releasing a key that is not held does nothing.
        /// </summary>
        public void Release(string key)
        {
            if (_held.Remove(key ?? throw new ArgumentNullException(nameof(key))))
                Notify();
        }

        internal bool IsHeld(string key) => _held.Contains(key);

        internal void Watch(InputAction action) => _actions.Add(action);

        internal void Unwatch(InputAction action) => _actions.Remove(action);

        // A callback may enable or disable actions, so walk a copy and skip any disabled meanwhile.
        private void Notify()
        {
            foreach (InputAction action in _actions.ToArray())
            {
                if (action.enabled)
                    action.Refresh();
            }
        }

        private void Reset()
        {
            foreach (InputAction action in _actions)
                action.Forget();
            _actions.Clear();
            _held.Clear();
        }
    }
}
