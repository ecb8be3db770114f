using System;
using UnityEngine.InputSystem;

/// <summary>
/// The game's action asset as Unity's Input System would generate it: one Player map.
/// </summary>
public class InputSystemActions : IDisposable
{
    public InputSystemActions()
    {
        Player = new PlayerActions();
    }

    public PlayerActions Player { get; }

    public void Enable() => Player.Enable();

    public void Disable() => Player.Disable();

    /// <summary>
    /// Disabled actions are no longer watched by the keyboard, so nothing holds on to them.
    /// </summary>
    public void Dispose() => Player.Disable();

    public class PlayerActions
    {
        public PlayerActions()
        {
            // Only the x axis is bound: the game moves left and right and reads nothing else.
            Move = new InputAction("Move", InputActionType.Value);
            Move.AddCompositeBinding("2DVector")
                .With("Left", "<Keyboard>/a")
                .With("Left", "<Keyboard>/leftArrow")
                .With("Right", "<Keyboard>/d")
                .With("Right", "<Keyboard>/rightArrow");

            Jump = new InputAction("Jump", InputActionType.Button, "<Keyboard>/space");
            Attack = new InputAction("Attack", InputActionType.Button, "<Keyboard>/j");
            SwitchMode = new InputAction("SwitchMode", InputActionType.Button, "<Keyboard>/q");
        }

        public InputAction Move { get; }
        public InputAction Jump { get; }
        public InputAction Attack { get; }
        public InputAction SwitchMode { get; }

        public void Enable()
        {
            Move.Enable();
            Jump.Enable();
            Attack.Enable();
            SwitchMode.Enable();
        }

        public void Disable()
        {
            Move.Disable();
            Jump.Disable();
            Attack.Disable();
            SwitchMode.Disable();
        }
    }
}
