/*
 * Creates an enemy from its static data and returns its CharacterMovement2D.
 */
using Platformer2DPackage;
using Source.StaticData;

namespace Source.Services.Factories.Contracts
{
    public interface IEnemyFactory
    {
        CharacterMovement2D Create(EnemyStaticData staticData);
    }
}
