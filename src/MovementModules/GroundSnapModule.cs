using System;
using Platformer2DPackage;
using Platformer2DPackage.Contracts;
using Source.Data;
using Source.MovementModules.Contracts;

namespace Source.MovementModules
{
    /// <summary>
    /// Keeps a grounded character that is not rising standing on the ground it was cast against,
    /// with the bottom of the ground check box on the hit point.
    /// </summary>
    public class GroundSnapModule : ICharacterMovementModule
    {
        private readonly ICollisionCheck _collisionCheck;
        private readonly CollisionCheckData _groundCheckData;

        public GroundSnapModule(ICollisionCheck collisionCheck, CollisionCheckData groundCheckData)
        {
            _collisionCheck = collisionCheck ?? throw new ArgumentNullException(nameof(collisionCheck));
            _groundCheckData = groundCheckData;
        }

        public void Dispose()
        {
        }

        public void OnUpdate(CharacterMovement2D movement2D, float deltaTime)
        {
            // A jump started this frame has a positive speed and is left alone.
            if (!_collisionCheck.IsGrounded || movement2D.Velocity.y > 0)
                return;

            var position = movement2D.Position;
            position.y = _collisionCheck.LastGroundHit.point.y - _groundCheckData.Offset.y +
                         _groundCheckData.CheckSize.y / 2f;
            movement2D.Position = position;
            movement2D.Velocity.y = 0f;
        }

        public void OnPostUpdate(CharacterMovement2D movement2D, float deltaTime)
        {
        }
    }
}
