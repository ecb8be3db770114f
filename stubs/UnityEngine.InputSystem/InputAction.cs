// Stands in for Unity's Input System (UnityEngine.InputSystem): InputAction, its keyboard bindings and callbacks, and InputActionType.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public enum InputActionType
    {
        Value,
        Button
    }

    /// <summary>
    /// Binds only keyboard keys, as "&lt;Keyboard&gt;/KEY". Plain bindings give a float, 1 while any
    /// of their keys is held; a "2DVector" composite of Left and Right gives a Vector2 whose x is -1, 0 or 1.
    /// </summary>
    public class InputAction
    {
        private const string KeyboardPrefix = "<Keyboard>/";
        private static readonly string[] CompositeParts = { "Left", "Right" };

        private readonly string _name;
        private readonly List<string> _keys = new List<string>();
        private readonly List<(string part, string key)> _parts = new List<(string part, string key)>();
        private bool _hasComposite;
        private float _pressed;
        private Vector2 _direction;

        // The type is taken for the real signature's sake: the bindings alone decide the value.
        public InputAction(string name = null, InputActionType type = default, string binding = null)
        {
            _name = name;
            if (binding != null)
                _keys.Add(KeyOf(binding));
        }

        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public bool enabled { get; private set; }

        public CompositeSyntax AddCompositeBinding(string composite)
        {
            if (!string.Equals(composite, "2DVector", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException($"Only the 2DVector composite is stood in for, not '{composite}'.");
            _hasComposite = true;
            return new CompositeSyntax(this);
        }

        /// <summary>
        /// Starts from the keys already held, without raising anything.
        /// </summary>
        public void Enable()
        {
            if (enabled)
                return;
            enabled = true;
            Keyboard.current.Watch(this);
            Refresh(raise: false);
        }

        public void Disable()
        {
            if (!enabled)
                return;
            Keyboard.current.Unwatch(this);
            Forget();
        }

        public TValue ReadValue<TValue>() where TValue : struct
        {
            object value;
            if (typeof(TValue) == typeof(Vector2) && _hasComposite)
                value = _direction;
            else if (typeof(TValue) == typeof(float) && !_hasComposite)
                value = _pressed;
            else
                throw new InvalidOperationException(
                    $"Cannot read a {typeof(TValue).Name} from action '{_name}', which gives a {(_hasComposite ? "Vector2" : "float")}.");
            return enabled ? (TValue)value : default;
        }

        /// <summary>
        /// Called by the keyboard after each change of its held keys. Raises performed when the
        /// value changes to non-zero and canceled when it changes to zero.
        /// </summary>
        internal void Refresh(bool raise = true)
        {
            float pressed = 0f;
            foreach (string key in _keys)
            {
                if (Keyboard.current.IsHeld(key))
                    pressed = 1f;
            }
            var direction = new Vector2(Axis("Left", "Right"), 0f);
            bool changed = pressed != _pressed || direction != _direction;
            _pressed = pressed;
            _direction = direction;

            if (!raise || !changed)
                return;
            if (pressed != 0f || direction != Vector2.zero)
                performed?.Invoke(new CallbackContext());
            else
                canceled?.Invoke(new CallbackContext());
        }

        /// <summary>
        /// Disables without telling the keyboard, which is already letting go of this action.
        /// </summary>
        internal void Forget()
        {
            enabled = false;
            _pressed = 0f;
            _direction = Vector2.zero;
        }

        private float Axis(string negative, string positive) => (Held(positive) ? 1f : 0f) - (Held(negative) ? 1f : 0f);

        private bool Held(string part)
        {
            foreach ((string boundPart, string key) in _parts)
            {
                if (boundPart == part && Keyboard.current.IsHeld(key))
                    return true;
            }
            return false;
        }

        private static string KeyOf(string path)
        {
            if (path == null || !path.StartsWith(KeyboardPrefix, StringComparison.OrdinalIgnoreCase)
                || path.Length == KeyboardPrefix.Length)
                throw new NotSupportedException($"Only '{KeyboardPrefix}KEY' bindings are stood in for, not '{path}'.");
            return path.Substring(KeyboardPrefix.Length);
        }

        public struct CallbackContext
        {
        }

        public struct CompositeSyntax
        {
            private readonly InputAction _action;

            internal CompositeSyntax(InputAction action) => _action = action;

            public CompositeSyntax With(string name, string binding)
            {
                string part = Array.Find(CompositeParts, p => string.Equals(p, name, StringComparison.OrdinalIgnoreCase))
                    ?? throw new ArgumentException($"A 2DVector has no part '{name}'.", nameof(name));
                _action._parts.Add((part, KeyOf(binding)));
                return this;
            }
        }
    }
}
