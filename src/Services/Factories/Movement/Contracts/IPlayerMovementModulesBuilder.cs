/*
 * Step-by-step builder for player movement. Initialize takes the static data, and
 * BuildCollisionCheck yields the ICollisionCheck that the gravity, ground snap, horizontal and
 * jump steps each take. GetResult returns the CharacterMovement2D.
 */
using Platformer2DPackage;
using Source.MovementModules.Contracts;
using Source.StaticData;

namespace Source.Services.Factories.Movement.Contracts
{
    public interface IPlayerMovementModulesBuilder
    {
        void Initialize(PlayerStaticData playerStaticData);
        ICollisionCheck BuildCollisionCheck();
        void BuildGravity(ICollisionCheck collisionCheckModule);
        void BuildGroundSnap(ICollisionCheck collisionCheckModule);
        void BuildHorizontalMovement(ICollisionCheck collisionCheckModule);
        void BuildJump(ICollisionCheck collisionCheckModule);
        CharacterMovement2D GetResult();
    }
}
