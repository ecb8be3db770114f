// Stands in for Platformer2DPackage, which cannot be had here: the contract of a movement module, written from the project's callers.
using System;

namespace Platformer2DPackage.Contracts
{
    public interface ICharacterMovementModule : IDisposable
    {
        void OnUpdate(CharacterMovement2D movement2D, float deltaTime);
        void OnPostUpdate(CharacterMovement2D movement2D, float deltaTime);
    }
}
