/*
 * Creates the player from its static data and returns its CharacterMovement2D.
 */
using Platformer2DPackage;
using Source.StaticData;

namespace Source.Services.Factories.Contracts
{
    public interface IPlayerFactory
    {
        CharacterMovement2D Create(PlayerStaticData staticData);
    }
}
