/*
 * Events for jump, attack and mode switch, plus horizontal input that CharacterFlipper polls every
 * frame.
 */
using System;

namespace Source.Services.Input.Contracts
{
    public interface IInputService : IDisposable
    {
        event Action JumpRequested;
        event Action JumpReleased;
        event Action AttackPerformed;
        event Action SwitchedMode;
        
        void Enable();
        void Disable();
        
        float GetHorizontalInput();
    }
}
